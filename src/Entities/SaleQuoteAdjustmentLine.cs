/*
 * Defines the adjustment kind of sale quote financial line, tagged with type code 10, with
 * constructors for plain creation, lazy-loader injection and copying, plus factories that build
 * instances by cloning or from a dynamic object.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class SaleQuoteAdjustmentLine : SaleQuoteFinancialLine, ISAPISaleQuoteAdjustmentLine
    {
        #region Constructors

        public SaleQuoteAdjustmentLine()
        {
            // Every constructor chains here, so each instance starts with code 10.
            _Type = 10;
        }

        public SaleQuoteAdjustmentLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        protected SaleQuoteAdjustmentLine(SaleQuoteAdjustmentLine other) : this()
        {
            // Runs after this() sets the type code; field copying is left to the inherited Copy.
            Copy(other);
        }

        #region SaleQuoteAdjustmentLine Copy Method

        public override ISAPISaleQuoteLineBase Clone()
        {
            return new SaleQuoteAdjustmentLine(this);
        }

        #endregion
        #endregion

        public static SaleQuoteAdjustmentLine CreateFromDynamic(dynamic dynamicQuoteLine)
        {
            var adjustmentLine = new SaleQuoteAdjustmentLine();
            // The base helper fills the new line from the dynamic object after the constructor has
            // set the type code.
            SaleQuoteFinancialLine.CreateFromDynamic(adjustmentLine, dynamicQuoteLine);
            return adjustmentLine;
        }

        #region Type

        /// <summary>
        /// Same code the constructor assigns to each instance.
        /// </summary>
        [NonSerialized]
        public static int SaleQuoteAdjustmentLine_TypeId = 10;

        #endregion
    }
}
