/*
 * Represents an adjustment line on a sale order, a financial line whose type id is 10. Every
 * constructor chains to the parameterless one, which sets that id. Cloning and building from
 * dynamic quote data both start from a new adjustment line and hand it to base-class routines to
 * fill.
 */
using System;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class SaleOrderAdjustmentLine : SaleOrderFinancialLine, ISAPISaleOrderAdjustmentLine
    {
        [NonSerialized]
        public static int SaleOrderAdjustmentLine_TypeId = 10;

        public SaleOrderAdjustmentLine()
            : base()
        {
            this._Type = SaleOrderAdjustmentLine_TypeId;
        }

        /// <summary>
        /// Stores the loaders after this() sets the type id.
        /// </summary>
        public SaleOrderAdjustmentLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        protected SaleOrderAdjustmentLine(SaleOrderAdjustmentLine other)
            : this()
        {
            Copy(other);
        }

        public override ISAPISaleOrderLineBase Clone()
        {
            return new SaleOrderAdjustmentLine(this);
        }

        /// <summary>
        /// The shared base routine fills an instance created here, so the result is an adjustment
        /// line.
        /// </summary>
        public static SaleOrderAdjustmentLine CreateFromDynamic(dynamic dynamicQuoteLine)
        {
            var newLine = new SaleOrderAdjustmentLine();

            SaleOrderFinancialLine.CreateFromDynamic(dynamicQuoteLine, newLine);

            return newLine;
        }
    }
}
