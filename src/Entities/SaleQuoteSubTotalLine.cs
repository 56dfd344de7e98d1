/*
 * Computes the subtotals of a sale quote subtotal line from the lines above it in the quote.
 * SetLines hands it the quote's line list. Each subtotal query then walks back from this line to
 * the nearest earlier subtotal line and sums the financial lines in between. It does this for the
 * amount, the tax, and their foreign-currency versions. The amount wrappers are not serialized, so
 * they are rebuilt after deserialization and again on each read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.OrderQuotes;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class SaleQuoteSubTotalLine : SaleQuoteLineBase, ISAPISaleQuoteSubTotalLine, ISubTotalLine<ISaleQuoteLineBase>, ISubTotalLine, IDescriptionLine
	{
		[NonSerialized]
		public static int SaleQuoteSubTotalLine_TypeId = 3;

		[NonSerialized]
		private IAmount _subTotalAmount;

		[NonSerialized]
		private IAmount _taxSubTotalAmount;

		protected IList<ISaleQuoteLineBase> _lines { get; set; }

		private void OnCreated()
		{
			PropertyChanged += OnPropertyChangedEvent;
		}

		public SaleQuoteSubTotalLine() 
		{
			// Marks the entity as a subtotal line before the change handler is attached; the copy
			// constructor also gets this through this().
			_Type = (int)SaleQuoteLineType.SubTotal;
			OnCreated();
		}

		public SaleQuoteSubTotalLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		protected SaleQuoteSubTotalLine(SaleQuoteSubTotalLine source) : this()
		{
			// Runs after this(), so the copy already has its type and change handler when
			// CopyEntity fills in the source's data.
			CopyEntity(source);
		}

		/// <summary>
		/// Keeps the caller's list itself, not a copy; if this line is not in it, the walk starts
		/// from the end of the list instead.
		/// </summary>
		public void SetLines(IList<ISaleQuoteLineBase> collection)
		{
			_lines = collection;
		}

		public static SaleQuoteSubTotalLine CreateFromDynamic(object dynamicQuoteLine)
		{
			var newDomainObject = new SaleQuoteSubTotalLine();
			SaleQuoteLineBase.CreateFromDynamic(newDomainObject, (dynamic)dynamicQuoteLine);
			return newDomainObject;
		}

		public override ISAPISaleQuoteLineBase Clone()
		{
			return new SaleQuoteSubTotalLine(this);
		}

		#region ISubTotalLine Members

		IAmount IVoucherSubTotalLine.SubTotal
		{
			get
			{
				// Rebuilt on every read, so the null check on _lines reflects whatever list
				// SetLines set most recently.
				InitializeSubTotalAmount();
				return _subTotalAmount;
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
				InitializeTaxSubTotalAmount();
				return _taxSubTotalAmount;
			}
		}

		decimal IVoucherSubTotalLine.TaxSubTotalForeign
		{
			get
			{
				return GetTaxSubTotalAmountForeign();
			}
		}

		IAmount ISubTotalLine.SubTotal
		{
			get
			{
				return ((IVoucherSubTotalLine)this).SubTotal;
			}
		}

		decimal ISubTotalLine.SubTotalForeign
		{
			get
			{
				return GetSubTotalAmountForeign();
			}
		}

		#endregion

		private void InitializeSubTotalAmount()
		{
			// With no list set, the subtotal is a fixed zero rather than enumerating a null
			// collection.
			_subTotalAmount = _lines == null
				? new Amount(() => decimal.Zero)
				: new Amount(() => GetLinesToSubTotal().Sum(l => l.Amount.Value));
		}

		private void InitializeTaxSubTotalAmount()
		{
			// Lines without a tax transaction add nothing to the tax subtotal.
			_taxSubTotalAmount = _lines == null
				? new Amount(() => decimal.Zero)
				: new Amount(() => GetLinesToSubTotal().Where(line => line.TaxTransaction != null).Sum(line => line.TaxTransaction.EffectiveTaxAmount.Value));
		}

		private decimal GetSubTotalAmountForeign()
		{
			// A missing foreign amount counts as zero.
			return _lines == null ? decimal.Zero : GetLinesToSubTotal().Sum(l => l.AmountForeign.GetValueOrDefault(decimal.Zero));
		}

		private decimal GetTaxSubTotalAmountForeign()
		{
			return _lines == null ? decimal.Zero : GetLinesToSubTotal().Where(line => line.TaxTransaction != null).Sum(line => line.TaxTransaction.EffectiveTaxAmountForeign);
		}

		/// <summary>
		/// The amount fields are NonSerialized, so they are rebuilt here once deserialization
		/// completes.
		/// </summary>
		[OnDeserialized]
		void OnDeserialized(StreamingContext streamingContext)
		{
			InitializeSubTotalAmount();
			InitializeTaxSubTotalAmount();
		}

		/// <summary>
		/// Takes the lines above this one, reverses them and stops at the first subtotal line it
		/// meets, so only lines since the previous subtotal count. For example, [A, S1, B, C, this,
		/// D] yields C then B, skipping A, S1 and D. Non-financial lines in that range are dropped.
		/// </summary>
		private IEnumerable<IVoucherFinancialLine> GetLinesToSubTotal()
		{
			return _lines
				.TakeWhile(l => l != this)
				.Reverse()
				.TakeWhile(l => !typeof(IVoucherSubTotalLine).IsAssignableFrom(l.GetType()))
				.OfType<IVoucherFinancialLine>();
		}
	}
}
