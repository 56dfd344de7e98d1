/*
 * Represents a tax transaction component whose type code is 4, set in every constructor through
 * the parameterless one. It can be built empty, with lazy-loading services, from another instance,
 * or from a dynamic object handed to the base class's CreateFromDynamic. Clone and Duplicate each
 * return a new instance, but by two different copy routes.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.DataAccessLayer.Utilities;
    using VALNEVIK.Huxley.Services.API.Entities;
    using Microsoft.EntityFrameworkCore;

    [Serializable]
    public class ExpensedComponent : TaxTransactionComponent, ISAPIExpensedComponent
    {
        [NonSerialized]
        public static int ExpensedComponent_TypeId = 4;

        public ExpensedComponent() : base()
        {
            // The literal 4 repeats ExpensedComponent_TypeId by hand; changing the static field
            // does not change this value.
            this._Type = 4;
        }
        public ExpensedComponent(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
            : this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }
        
        protected ExpensedComponent(ExpensedComponent other)
            : this()
        {
            this.Copy(other);
        }
        
        // Methods
        public override ISAPITaxTransactionComponent Clone()
        {
            return new ExpensedComponent(this);
        }
        
        public override ISAPITaxTransactionComponent Duplicate()
        {
            ExpensedComponent component = new ExpensedComponent();
            // Unlike Clone, which copies through the protected constructor and Copy, this starts
            // from a default instance and fills it with CopyValueTypes, passing false.
            LinqEntityCopier.CopyValueTypes(component, this, false);
            return component;
        }

        internal static ExpensedComponent CreateFromDynamic(dynamic taxTransactionComponent)
        {
            ExpensedComponent component = new ExpensedComponent();
            TaxTransactionComponent.CreateFromDynamic(component, taxTransactionComponent);
            return component;
        }
    }
}
