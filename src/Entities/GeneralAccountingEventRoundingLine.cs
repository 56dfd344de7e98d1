/*
 * Defines the rounding variant of a general accounting event line. It keeps all the behaviour of
 * GeneralAccountingEventLine and changes only the type discriminator, to 37, a value
 * GeneralAccountingEventLine_TypeIds already lists.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Represents a line within a <see cref="GeneralAccountingEvent"/>.
    /// </summary>
    [Serializable()]
    public class GeneralAccountingEventRoundingLine : GeneralAccountingEventLine
    {
#region Methods

        public GeneralAccountingEventRoundingLine()
            : base()
        {
            // Set after the base constructor has assigned 2, so 37 is the value that stays.
            _Type = 37;
        }
#endregion
#region Constructors
        /// <summary>
        /// Chains to the parameterless constructor, so the type is already 37 when the loader hooks
        /// are stored.
        /// </summary>
        public GeneralAccountingEventRoundingLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }
#endregion
        
        [NonSerialized]
        public static int GeneralAccountingEventRoundingLine_TypeId = 37;          
    }
}
