namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using VALNEVIK.Huxley.API.Entities.Lines;
    using VALNEVIK.Huxley.Services.API.Events;
    using VALNEVIK.Huxley.Utilities.Context;

    /// <summary>
    /// An adjustment line of a cash payment event, stored under type code 34.
    /// </summary>
    [Serializable]
    public class CashPaymentEventAdjustmentLine : CashPaymentEventLineBase, ISAPICashPaymentEventAdjustmentLine, ICashPaymentEventAdjustmentLine
    {
        [NonSerialized]
        public static int CashPaymentEventAdjustmentLine_TypeId = 34;

        public CashPaymentEventAdjustmentLine()
            : base()
        {
            // Replaces the type set by the base constructor.
            _Type = 34;
        }

        public CashPaymentEventAdjustmentLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        protected CashPaymentEventAdjustmentLine(CashPaymentEventAdjustmentLine other)
            : this()
        {
            this.Copy(other);
        }

        public override ISAPICashPaymentEventLineBase Clone()
        {
            return new CashPaymentEventAdjustmentLine(this);
        }

        /// <summary>
        /// Builds a detached line from dynamic source data; the line adds no fields to the base.
        /// </summary>
        public static CashPaymentEventAdjustmentLine CreateFromDynamic(dynamic cashPaymentLineBase, TaxTransaction taxTransaction)
        {
            var line = new CashPaymentEventAdjustmentLine();
            CashPaymentEventLineBase.CreateFromDynamic(line, cashPaymentLineBase, taxTransaction);
            return line;
        }
    }
}
