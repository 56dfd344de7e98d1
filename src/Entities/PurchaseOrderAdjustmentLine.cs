/*
 * Defines the adjustment kind of purchase order financial line: the constructors tag each instance
 * with the adjustment type id, and Clone produces a copy through a protected copy constructor.
 */
using System;

using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class PurchaseOrderAdjustmentLine : PurchaseOrderFinancialLine, ISAPIPurchaseOrderAdjustmentLine
	{

        #region Constructors

		public PurchaseOrderAdjustmentLine()
            : base()
        {
          // Both other constructors chain through this(), so every instance gets this type id.
          _Type = PurchaseOrderAdjustmentLine_TypeId;
        }
        public PurchaseOrderAdjustmentLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        protected PurchaseOrderAdjustmentLine(PurchaseOrderAdjustmentLine other)
            : this()
        {
            // Copy runs after this() has already set the type id.
            Copy(other);
        }

        public override ISAPIPurchaseOrderLineBase Clone()
        {
            // Building through the copy constructor keeps the clone an adjustment line rather than
            // a base line.
            return new PurchaseOrderAdjustmentLine(this);
        }
        #endregion
        #region Statics

        /// <summary>
        /// The Line.LineTypeId value associated with PurchaseOrderAdjustmentLine.
        /// </summary>
        [NonSerialized]
        public static int PurchaseOrderAdjustmentLine_TypeId = 9;
        #endregion
    }

}
