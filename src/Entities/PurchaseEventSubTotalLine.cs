/*
 * Computes running subtotals for a purchase event: a subtotal line is handed the event's line list
 * through SetLines and sums the amount, foreign amount and tax of the financial lines that sit
 * between the previous subtotal and itself. The amounts are exposed through explicit interface
 * properties, backed by Amount objects built from delegates over the line list. Those Amount
 * fields are not serialized, so they are built on construction and again after deserialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.Utilities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities {
    
    
    [System.Serializable()]
    public class PurchaseEventSubTotalLine : PurchaseEventLineBase, VALNEVIK.Huxley.Services.API.Entities.ISAPIPurchaseEventSubTotalLine, ISubTotalLine<IPurchaseEventLineBase> {
        
        [System.NonSerialized()]
        public static int PurchaseEventSubTotalLine_TypeId = 15;
        
        [System.NonSerializedAttribute()]
        private VALNEVIK.Huxley.API.Core.IAmount _subTotalAmount;
        
        [System.NonSerializedAttribute()]
        private VALNEVIK.Huxley.API.Core.IAmount _taxSubTotalAmount;
        
        private void OnCreated() {
            // This runs before SetLines can be called, so _eventLines is still null here and the
            // subtotal starts as a zero-valued Amount.
            InitializeSubTotalAmount();
            InitializeTaxSubTotalAmount();
        }
        
        protected IList<IPurchaseEventLineBase> _eventLines {get; set;}

        public PurchaseEventSubTotalLine() : 
                base() {
            _Type = 15;
            OnCreated();
        }
        
        public PurchaseEventSubTotalLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : 
                this() {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
        
        protected PurchaseEventSubTotalLine(PurchaseEventSubTotalLine other) : 
                this() {
            Copy(other);
        }
        
        public override VALNEVIK.Huxley.Services.API.Entities.ISAPIPurchaseEventLineBase Clone() {
            return new PurchaseEventSubTotalLine(this);
        }
        
        IAmount IVoucherSubTotalLine.SubTotal
        {
            get
            {
                // Rebuilt on every read because InitializeSubTotalAmount tests _eventLines when it
                // runs, not inside the delegate; without this, a subtotal created before SetLines
                // would stay at zero.
                InitializeSubTotalAmount();
                return this._subTotalAmount;
            }
        }
        
        decimal IVoucherSubTotalLine.SubTotalForeign
        {
            get
            {
                return GetSubTotalAmountForeign();
            }
        }
        
        IAmount IVoucherSubTotalLine.TaxSubTotal
        {
            get
            {
                // Not rebuilt like SubTotal, since its delegate checks _eventLines itself each
                // time it is evaluated.
                return this._taxSubTotalAmount;
            }
        }
        
        decimal IVoucherSubTotalLine.TaxSubTotalForeign
        {
            get
            {
                return GetTaxSubTotalAmountForeign();
            }
        }
        
        public void SetLines(IList<IPurchaseEventLineBase> collection)
        {
            _eventLines = collection;
        }
        
        IAmount ISubTotalLine.SubTotal
        {
            get
            {
                InitializeSubTotalAmount();
                return this._subTotalAmount;
            }
        }
        
        decimal ISubTotalLine.SubTotalForeign
        {
            get
            {
                return GetSubTotalAmountForeign();
            }
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext streamingContext)
        {
            // Both Amount fields are marked NonSerialized and are not restored by deserialization,
            // so they are recreated here.
            InitializeSubTotalAmount();
            InitializeTaxSubTotalAmount();
        }

        private void InitializeTaxSubTotalAmount()
        {
            // Lines without a tax transaction add nothing to the tax subtotal.
            this._taxSubTotalAmount = new Amount(() => this._eventLines == null ? 0 : GetLinesToSubTotal()
                .Where(line => line.TaxTransaction != null)
                .Sum(line => line.TaxTransaction.EffectiveTaxAmount.Value));
        }

        private void InitializeSubTotalAmount()
        {
            if (this._eventLines == null)
                this._subTotalAmount = new Amount(() => 0);
            else
                this._subTotalAmount = new Amount(()=>GetLinesToSubTotal().Sum(l => l.Amount.Value));
        }

        /// <summary>
        /// A line with no foreign amount counts as zero.
        /// </summary>
        private decimal GetSubTotalAmountForeign() => this._eventLines == null ? 0 : GetLinesToSubTotal().Sum(l => l.AmountForeign.GetValueOrDefault(0));
        private decimal GetTaxSubTotalAmountForeign() => this._eventLines == null ? 0 : GetLinesToSubTotal()
            .Where(line => line.TaxTransaction != null).Sum(line => line.TaxTransaction.EffectiveTaxAmountForeign);

        /// <summary>
        /// Example: for lines [A, S1, B, C, this, D], TakeWhile keeps [A, S1, B, C], Reverse gives
        /// [C, B, S1, A], the second TakeWhile stops at subtotal S1 leaving [C, B], and only those
        /// of financial type are summed. If this line is missing from the list, the lines after the
        /// last subtotal in it are used.
        /// </summary>
        private IEnumerable<IPurchaseEventFinancialLine> GetLinesToSubTotal()
        {
            return _eventLines
                .TakeWhile(l => l != this)
                .Reverse()
                .TakeWhile(l => !typeof (IPurchaseEventSubTotalLine).IsAssignableFrom(l.GetType()))
                .OfType<IPurchaseEventFinancialLine>();
        }

        internal static PurchaseEventSubTotalLine CreateFromDynamic(dynamic businessEventLine, TaxTransaction taxTransaction) {
            var line = new PurchaseEventSubTotalLine();
            PurchaseEventFinancialLine.CreateFromDynamic(line, businessEventLine, taxTransaction);
            return line;
        }
    }
}
