/*
 * Computes running subtotals for a sale event. A subtotal line is handed the whole ordered line
 * list through SetLines, then sums the amounts and tax amounts of the financial lines between the
 * previous subtotal line and itself. Domestic totals are Amount objects wrapped around delegates,
 * rebuilt on each read and after deserialization; foreign totals are summed directly. Before
 * SetLines is called every total is zero.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Microsoft.EntityFrameworkCore.Infrastructure;

using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;

using VALNEVIK.Huxley.BusinessLayer.Utilities;


using VALNEVIK.Huxley.Utilities.Context;
using System.Runtime.Serialization;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using Huxley.API.Entities.Lines;
	using BusinessLayer.API;


	[Serializable]
	public class SaleEventSubTotalLine :
		SaleEventLineBase
		, VALNEVIK.Huxley.Services.API.Entities.ISAPISaleEventSubTotalLine
		, ISubTotalLine<ISaleEventLineBase>
	{
		[NonSerialized]
		private IAmount _subTotalAmount;
		[NonSerialized]
		private IAmount _taxSubTotalAmount;
		/// <summary>
		/// Holds the caller's list itself, not a copy, so later changes to that list show up in the
		/// totals; if this line is not in the list, every line in it is considered.
		/// </summary>
		protected IList<ISaleEventLineBase> _eventLines { get; set; }

		private void OnCreated()
		{
		}

		#region Constructors

		public SaleEventSubTotalLine()
			: base()
		{
			this._Type = 21;
			OnCreated();
		}

		public SaleEventSubTotalLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}

		#endregion // Constructors


		#region Clone
		
		protected SaleEventSubTotalLine(SaleEventSubTotalLine other)
			: this()
		{
			Copy(other);
		}

		public override Services.API.Entities.ISAPISaleEventLineBase Clone()
		{
			return new SaleEventSubTotalLine(this);
		}

		#endregion // Clone

		#region BusinessLine
		public IAmount SubTotal
		{
			get
			{
				// A fresh Amount is built on each read so that a list assigned by SetLines after
				// construction is picked up.
				this.InitializeSubTotalAmount();
				return _subTotalAmount;
			}
		}

		public decimal SubTotalForeign
		{
			get { return this.GetSubTotalAmountForeign(); }
		}

		public IAmount TaxSubTotal
		{
			get
			{
				this.InitializeTaxSubTotalAmount();
				return _taxSubTotalAmount;
			}
		}

		public decimal TaxSubTotalForeign
		{
			get { return this.GetTaxSubTotalAmountForeign(); }
		}

		private void InitializeSubTotalAmount()
		{
			if (this._eventLines == null)
			{
				_subTotalAmount = new Amount(() => Decimal.Zero);
				return;
			}
			_subTotalAmount = new Amount(() => this.GetLinesToSubTotal().Sum(l => l.Amount.Value));
		}

		private void InitializeTaxSubTotalAmount()
		{
			if (this._eventLines == null)
			{
				_taxSubTotalAmount = new Amount(() => decimal.Zero);
				return;
			}
			// Lines without a tax transaction are skipped rather than dereferenced, so they add
			// nothing to the tax subtotal.
			_taxSubTotalAmount = new Amount(
				() => this.GetLinesToSubTotal()
					.Where(line => line.TaxTransaction != null)
					.Sum(line => line.TaxTransaction.EffectiveTaxAmount.Value));
		}

		private decimal GetSubTotalAmountForeign()
		{
			if (this._eventLines != null)
			{
				// A line with no foreign amount counts as zero, e.g. foreign amounts 10, null and
				// 5 give 15.
				return this.GetLinesToSubTotal().Sum(l => l.AmountForeign.GetValueOrDefault(decimal.Zero));
			}
			return decimal.Zero;
		}

		private decimal GetTaxSubTotalAmountForeign()
		{
			if (this._eventLines != null)
			{
				return
					this.GetLinesToSubTotal()
						.Where(line => line.TaxTransaction != null)
						.Sum(line => line.TaxTransaction.EffectiveTaxAmountForeign);
			}
			return decimal.Zero;
		}

		/// <summary>
		/// Both amount fields are non-serialized, so they are rebuilt here to be non-null right
		/// after deserialization.
		/// </summary>
		[OnDeserialized]
		private void OnDeserialized(StreamingContext streamingContext)
		{
			InitializeSubTotalAmount();
			InitializeTaxSubTotalAmount();
		}

		/// <summary>
		/// Reads lines backwards from itself,
		/// until another subTotalLine is encountered.
		/// Only those lines are returned.
		///
		/// "to subTotal" //why because it is only used in this class.
		/// </summary>
		/// <returns>The selection of lines.</returns>
		private IEnumerable<IVoucherFinancialLine> GetLinesToSubTotal()
		{
			// Example: for lines [A, S1, B, C, this, D] the lines before this are [A, S1, B, C],
			// reversed to [C, B, S1, A], cut at subtotal S1 to [C, B], then filtered to financial
			// lines.
			return
				_eventLines
					.TakeWhile(l => l != this)
					.Reverse()
					.TakeWhile(l => !typeof (ISaleEventSubTotalLine).IsAssignableFrom(l.GetType()))
					.OfType<IVoucherFinancialLine>();
		}

		internal static SaleEventSubTotalLine CreateFromDynamic(dynamic businessEventLine, TaxTransaction taxTransaction)
		{
			var saleEventSubTotalLine = new SaleEventSubTotalLine();
			SaleEventLineBase.CreateFromDynamic(saleEventSubTotalLine, businessEventLine, taxTransaction);
			return saleEventSubTotalLine;
		}
		#endregion // BusinessLine

		public void SetLines(IList<ISaleEventLineBase> collection)
		{
			this._eventLines = collection;
		}
		
		#region Type ID Constants

		[NonSerialized]
		public static int SaleEventSubTotalLine_TypeId = 21;

		#endregion
	}
}
