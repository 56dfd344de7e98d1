/*
 * Represents a purchase quote line that totals the financial lines above it, back to the previous
 * subtotal line. The owning list is handed in through SetLines, and every total is zero until
 * then. The plain and tax totals are IAmount objects whose sums run inside delegates and are
 * rebuilt on each property read. The foreign-currency totals are summed directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.Runtime.Serialization;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities {
	[Serializable()]
	public class PurchaseQuoteSubTotalLine : PurchaseQuoteLineBase,
		ISAPIPurchaseQuoteSubTotalLine, IPurchaseQuoteSubTotalLine, ISubTotalLine<IPurchaseQuoteLineBase>, ISubTotalLine {
		/// <summary>
		/// These fields are not serialized because they hold delegates, and OnDeserialized rebuilds
		/// them.
		/// </summary>
		[NonSerialized]
		private IAmount _subTotalAmount;
		[NonSerialized]
		private IAmount _taxSubTotalAmount;

		private void OnCreated() {
			PropertyChanged += OnPropertyChangedEvent;
			InitializeSubTotalAmount();
			InitializeTaxSubTotalAmount();
		}

		public PurchaseQuoteSubTotalLine() {
			_Type = PurchaseQuoteSubTotalLine_TypeId;
			OnCreated();
		}

		public PurchaseQuoteSubTotalLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this() {
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		/// <summary>
		/// this() runs first, setting the type id and hooking PropertyChanged, before CopyEntity
		/// copies the source's values.
		/// </summary>
		protected PurchaseQuoteSubTotalLine(PurchaseQuoteSubTotalLine source)
			: this() {
			CopyEntity(source);
		}

		// Core implementation of reflective SubTotal Line class uses to subtotal lines contained within.
		protected IList<IPurchaseQuoteLineBase> _lines { get; set; }
        
		// Return a clone of the subtotal line.
		public override ISAPIPurchaseQuoteLineBase Clone() {
			return new PurchaseQuoteSubTotalLine(this);
		}

		/// <summary>
		/// Pass the list that contains this line, because GetLinesToSubTotal uses this line's
		/// position in it to choose what to total.
		/// </summary>
		public void SetLines(IList<IPurchaseQuoteLineBase> collection) {
			_lines = collection;
		}

		#region IVoucherSubTotalLine Members

		IAmount IVoucherSubTotalLine.SubTotal {
			get {
				// The amount is rebuilt on every read, so a list supplied by SetLines after
				// construction is picked up.
				InitializeSubTotalAmount();
				return _subTotalAmount;
			}
		}

		decimal IVoucherSubTotalLine.SubTotalForeign {
			get {
				return GetSubTotalAmountForeign();
			}
		}

		IAmount IVoucherSubTotalLine.TaxSubTotal {
			get {
				InitializeTaxSubTotalAmount();
				return _taxSubTotalAmount;
			}
		}

		decimal IVoucherSubTotalLine.TaxSubTotalForeign {
			get {
				return GetTaxSubTotalAmountForeign();
			}
		}

		#endregion

		#region ISubTotalLine Members

		IAmount ISubTotalLine.SubTotal { get { return ((IVoucherSubTotalLine)this).SubTotal; } }
		decimal ISubTotalLine.SubTotalForeign { get { return GetSubTotalAmountForeign(); } }

		#endregion

		/// <summary>
		/// Takes the lines before this one, reverses them and stops at the nearest earlier subtotal
		/// line, keeping only financial lines; for [A, S1, B, C, this, D] that gives C, B, S1, A,
		/// cut at S1 to leave C and B. If this line is not in the list, every line is taken.
		/// </summary>
		private IEnumerable<IVoucherFinancialLine> GetLinesToSubTotal() {
			return _lines
				.TakeWhile(l => l != this)
				.Reverse()
				.TakeWhile(l => !typeof(IVoucherSubTotalLine).IsAssignableFrom(l.GetType()))
				.OfType<IVoucherFinancialLine>();
		}

		private void InitializeTaxSubTotalAmount() {
			// Like the plain sub-total, the tax sub-total is zero before SetLines has been called.
			if(_lines == null) {
				_taxSubTotalAmount = new Amount(() => decimal.Zero);
				return;
			}

			// Lines with no TaxTransaction are filtered out before summing, so EffectiveTaxAmount
			// is never read through a null.
			_taxSubTotalAmount = new Amount(() => GetLinesToSubTotal()
							.Where(line => line.TaxTransaction != null)
							.Sum(line => line.TaxTransaction.EffectiveTaxAmount.Value));
		}

		private void InitializeSubTotalAmount() {
			if(_lines == null) {
				_subTotalAmount = new Amount(() => decimal.Zero);
				return;
			}

			// The sum sits inside the delegate, so it reads _lines when the delegate runs, not
			// when the Amount is built.
			_subTotalAmount = new Amount(() => GetLinesToSubTotal().Sum(l => l.Amount.Value));
		}

		private decimal GetSubTotalAmountForeign() {
			if(_lines != null) {
				// A line with no foreign amount adds zero.
				return GetLinesToSubTotal().Sum(l => l.AmountForeign.GetValueOrDefault(decimal.Zero));
			}

			return decimal.Zero;
		}

		private decimal GetTaxSubTotalAmountForeign() {
			if(_lines != null) {
				return GetLinesToSubTotal().Where(line => line.TaxTransaction != null).Sum(line => line.TaxTransaction.EffectiveTaxAmountForeign);
			}

			return decimal.Zero;
		}

		[OnDeserialized]
		private void OnDeserialized(StreamingContext streamingContext) {
			InitializeSubTotalAmount();
			InitializeTaxSubTotalAmount();
		}

		/// <summary>
		/// Starts from a fresh line with its type id set, then lets the base class fill in fields.
		/// </summary>
		public static PurchaseQuoteSubTotalLine CreateFromDynamic(dynamic dynamicQuoteLine) {
			PurchaseQuoteSubTotalLine quoteLine = new PurchaseQuoteSubTotalLine();
			PurchaseQuoteLineBase.CreateFromDynamic(quoteLine, dynamicQuoteLine);

			return quoteLine;
		}

		[NonSerialized]
		public static int PurchaseQuoteSubTotalLine_TypeId = 3;
	}
}
