/*
 * Defines a TaxTransactionComponent whose discriminator is 6, with constructors that set it and a
 * factory that builds one from a dynamic source through the base class.
 */
using System;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.CSharp.RuntimeBinder;
using System.Runtime.CompilerServices;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Non-PostableComponent
    /// </summary>
    [Serializable]
    public partial class NonPostableComponent : TaxTransactionComponent
    {
        #region Constructors

        public NonPostableComponent()
        {
            // Runs after the base constructor, so 6 is the value the object ends with.
            _Type = 6;
        }

        public NonPostableComponent(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
        #endregion


        #region Persistent Properties

        #endregion


        #region Persistent Navigation Properties
        #endregion


		#region PARTIAL
        [NonSerialized]
        public static int NonPostableComponent_TypeId = 6;

        internal static NonPostableComponent CreateFromDynamic(dynamic taxTransactionComponent)
        {
            var test = new NonPostableComponent();
            // The base helper fills the new instance from the dynamic argument, whose members are
            // resolved at run time.
            TaxTransactionComponent.CreateFromDynamic(test, taxTransactionComponent);
            return test;
        }
        #endregion
        // Copy Constructors
    }

}
