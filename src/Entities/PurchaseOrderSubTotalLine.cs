using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.BusinessLayer.Utilities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class PurchaseOrderSubTotalLine : PurchaseOrderLineBase,
        ISAPIPurchaseOrderSubTotalLine,
        IPurchaseOrderSubTotalLine,
        IVoucherSubTotalLine,
        ISubTotalLine<IPurchaseOrderLineBase>,
        ISubTotalLine,
        IDescriptionLine
    {
        /// <summary>
        /// The <see cref="PurchaseOrderSubTotalLine_TypeId" /> id value for the <see cref="PurchaseOrderSubTotalLine" /> entity
        /// </summary>
        [NonSerialized]
        public static int PurchaseOrderSubTotalLine_TypeId = 3;

        /// <summary>
        /// The backing field for the <see cref="ISubTotalLine.SubTotal" /> property.
        /// </summary>
        [NonSerialized] private IAmount _subTotalAmount;

        /// <summary>
        /// The backing field for the <see cref="IVoucherSubTotalLine.TaxSubTotal" /> property.
        /// </summary>
        [NonSerialized] private IAmount _taxSubTotalAmount;

        #region Constructors

        /// <summary>
        /// Executes custom logic after the constructor has run.
        /// Also sets event handlers.
        /// </summary>
        private void OnCreated()
        {
            // Both amounts are created at construction, so they are non-null even before SetLines
            // is called.
            PropertyChanged += OnPropertyChangedEvent;

            InitializeSubTotalAmount();
            InitializeTaxSubTotalAmount();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseOrderSubTotalLine" /> class.
        /// </summary>
        public PurchaseOrderSubTotalLine()
        {
            // This matches PurchaseOrderSubTotalLine_TypeId and must change with it.
            _Type = 3;
            OnCreated();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseOrderSubTotalLine" /> class.
        /// </summary>
        /// <param name="lazyLoader">The lazy loader.</param>
        /// <param name="loadInvoker">The load invoker.</param>
        public PurchaseOrderSubTotalLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseOrderSubTotalLine" /> class.
        /// </summary>
        /// <param name="source">The source.</param>
        protected PurchaseOrderSubTotalLine(PurchaseOrderSubTotalLine source)
            : this()
        {
            // Copy runs after this(), so the copy starts with zero totals built from a null
            // _lines. _lines is not copied here, so a clone needs its own SetLines before it can
            // total anything.
            Copy(source);
        }

        #endregion

        protected IList<IPurchaseOrderLineBase> _lines { get; set; }

        public override ISAPIPurchaseOrderLineBase Clone()
        {
            return new PurchaseOrderSubTotalLine(this);
        }

        /// <summary>
        /// The collection is held by reference, not copied. It is expected to hold the order's
        /// lines in order and to include this line, because the totals stop at it.
        /// </summary>
        public void SetLines(IList<IPurchaseOrderLineBase> collection)
        {
            _lines = collection;
        }

        #region IVoucherSubTotalLine

        /// <summary>
        ///     The subtotal amount; the sum amount of combined lines.
        ///     Subtotal amounts are those that include the amounts of all lines beginning after the previous subtotal line.
        /// </summary>
        IAmount IVoucherSubTotalLine.SubTotal
        {
            get
            {
                // This rebuilds the Amount on every read, so it picks up a collection set by
                // SetLines after construction. The deferred value is not cached between reads.
                InitializeSubTotalAmount();

                return _subTotalAmount;
            }
        }

        /// <summary>
        ///     The subtotal amount; the sum amount of combined lines.
        ///     Subtotal amounts are those that include the amounts of all lines beginning after the previous subtotal line.
        /// </summary>
        decimal IVoucherSubTotalLine.SubTotalForeign => GetSubTotalAmountForeign();

        /// <summary>
        ///     The taxSubTotal amount; the sum amount of combined lines.
        ///     TaxSubTotal amounts are those that include the taxSubTotals of all lines beginning after the previous subtotal line.
        /// </summary>
        IAmount IVoucherSubTotalLine.TaxSubTotal
        {
            get
            {
                InitializeTaxSubTotalAmount();

                return _taxSubTotalAmount;
            }
        }

        /// <summary>
        /// The tax subtotal amount.
        /// </summary>
        /// <value>The sub total amount.</value>
        decimal IVoucherSubTotalLine.TaxSubTotalForeign => GetTaxSubTotalAmountForeign();

        #endregion

        #region ISubTotalLine

        /// <summary>
        ///     The subtotal amount; the sum amount of combined lines.
        ///     Subtotal amounts are those that include the amounts of all lines beginning after the previous subtotal line.
        /// </summary>
        /// <value>The sub total amount.</value>
        IAmount ISubTotalLine.SubTotal => ((IVoucherSubTotalLine) this).SubTotal;

        /// <summary>
        /// The subtotal amount; the sum amount of combined lines.
        /// Subtotal amounts are those that include the amounts of all lines beginning after the previous subtotal line.
        /// </summary>
        /// <value>The sub total amount.</value>
        decimal ISubTotalLine.SubTotalForeign => GetSubTotalAmountForeign();

        #endregion

        /// <summary>
        /// Gets the financial lines between the previous subtotal line and this one.
        /// </summary>
        /// <returns>The lines to sub total.</returns>
        private IEnumerable<IVoucherFinancialLine> GetLinesToSubTotal()
        {
            // Walks the lines before this one, nearest first, and stops at the first earlier
            // subtotal line. For lines [A, S1, B, C, this, D], only C and B are summed; D and A
            // are excluded. If this line is not in _lines, every line is scanned back to the last
            // subtotal.
            return _lines
                .TakeWhile(
                    l => !ReferenceEquals(l, this))
                .Reverse()
                .TakeWhile(
                    l => !typeof(IVoucherSubTotalLine).IsAssignableFrom(l.GetType()))
                .OfType<IVoucherFinancialLine>();
        }

        /// <summary>
        /// Initializes the tax subtotal amount.
        /// </summary>
        private void InitializeTaxSubTotalAmount()
        {
            // With no lines set, the total is a fixed zero and does not follow a later SetLines
            // until this method runs again.
            if (_lines == null)
            {
                _taxSubTotalAmount = new Amount(() => decimal.Zero);

                return;
            }

            // The Amount wraps a delegate, so the tax is summed from the current lines each time
            // the value is read, not once when it is created. Lines without a tax transaction add
            // nothing.
            _taxSubTotalAmount = new Amount(
                () =>
                    // Warning: Not an arbitrary ordering of calculation, do not change without fully addressing!
                    GetLinesToSubTotal()
                        .Where(line => line.TaxTransaction != null)
                        .Sum(line => line.TaxTransaction.EffectiveTaxAmount.Value));
        }

        /// <summary>
        /// Initializes the sub total amount.
        /// </summary>
        private void InitializeSubTotalAmount()
        {
            if (_lines == null)
            {
                _subTotalAmount = new Amount(() => decimal.Zero);

                return;
            }

            // The sum is deferred like the tax total, so edits to lines after SetLines are
            // reflected in the value. Every line in the range must have a non-null Amount.
            _subTotalAmount = new Amount(
                () =>
                    // Warning: Not an arbitrary ordering of calculation, do not change without fully addressing!
                    GetLinesToSubTotal()
                        .Sum(l => l.Amount.Value));
        }

        /// <summary>
        /// Gets the sub total amount foreign.
        /// </summary>
        /// <returns>System.Decimal.</returns>
        private decimal GetSubTotalAmountForeign()
        {
            if (_lines == null)
                return decimal.Zero;

            // Foreign amounts are optional on a line, so a missing value counts as zero instead of
            // making the whole total empty.
            return
                GetLinesToSubTotal()
                    .Sum(l => l.AmountForeign.GetValueOrDefault(decimal.Zero));
        }

        /// <summary>
        /// Gets the tax sub total amount foreign.
        /// </summary>
        /// <returns>System.Decimal.</returns>
        private decimal GetTaxSubTotalAmountForeign()
        {
            if (_lines == null)
                return decimal.Zero;

            // This uses the same line range as the base-currency tax total, so both totals always
            // cover the same lines.
            return
                GetLinesToSubTotal()
                    .Where(line => line.TaxTransaction != null)
                    .Sum(line => line.TaxTransaction.EffectiveTaxAmountForeign);
        }

        /// <summary>
        /// Called when [deserialized].
        /// </summary>
        /// <param name="streamingContext">The streaming context.</param>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext streamingContext)
        {
            // The amount fields are not serialized, so they must be rebuilt here. Without this,
            // SubTotal and TaxSubTotal would hold null after deserialization until their getters
            // run.
            InitializeSubTotalAmount();
            InitializeTaxSubTotalAmount();
        }

        #region Create from dynamic

        /// <summary>
        /// Creates a new instance from a dynamic.
        /// </summary>
        /// <param name="dynamicOrderLine">The dynamic order line.</param>
        /// <returns>PurchaseOrderSubTotalLine.</returns>
        public static PurchaseOrderSubTotalLine CreateFromDynamic(dynamic dynamicOrderLine)
        {
            // This starts from the parameterless constructor, so no lazy loader is attached and
            // _lines stays null until SetLines is called.
            PurchaseOrderSubTotalLine invoiceSaleSubTotalLine = new PurchaseOrderSubTotalLine();

            PurchaseOrderLineBase.CreateFromDynamic(invoiceSaleSubTotalLine, dynamicOrderLine);

            return invoiceSaleSubTotalLine;
        }

        #endregion
    }
}
