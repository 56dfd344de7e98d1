/*
 * Defines the purchase event line that uses type id 32. It reuses all amount, tax and persistence
 * behavior of PurchaseEventFinancialLine and adds only its own type id and cloning.
 */
using System;

using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Entity class PurchaseEventAdjustmentLine.  
    /// </summary>
    [Serializable]
    public class PurchaseEventAdjustmentLine : PurchaseEventFinancialLine,
        ISAPIPurchaseEventAdjustmentLine
    {
        [NonSerialized]
        public static int PurchaseEventAdjustmentLine_TypeId = 32;

        #region Constructors

        public PurchaseEventAdjustmentLine()
        {
            // The base constructor runs first and sets _Type to 84. This assignment then
            // overwrites it, so a new instance ends with 32 and an Amount of 0.
            _Type = PurchaseEventAdjustmentLine_TypeId;
        }

        public PurchaseEventAdjustmentLine(
            Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, 
            VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        #endregion

        #region Copy Constructor / Clone

        protected PurchaseEventAdjustmentLine(PurchaseEventAdjustmentLine other)
            : this()
        {
            Copy(other);
        }

        /// <summary>
        /// The copy constructor calls this() and then the financial line's Copy, so the clone gets
        /// its own tax transaction facet bound to the clone.
        /// </summary>
        public override ISAPIPurchaseEventLineBase Clone()
        {
            return new PurchaseEventAdjustmentLine(this);
        }

        #endregion
    }
}
