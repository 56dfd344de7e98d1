using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class SaleOrderSubTotalLine : SaleOrderLineBase, ISAPISaleOrderSubTotalLine, ISaleOrderSubTotalLine, ISubTotalLine<ISaleOrderLineBase>, ISubTotalLine, IDescriptionLine
	{
		#region static members

		/// <summary>
		/// The SaleOrderSubTotalLine_TypeId int property.
		/// </summary>
		[NonSerialized]
		public static int SaleOrderSubTotalLine_TypeId = 3;

		#endregion

		#region constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SaleOrderSubTotalLine"/> class.
		/// </summary>
		public SaleOrderSubTotalLine()
		{
			_Type = 3;
			OnCreated();
		}

		/// <summary>
		/// Both services are set after the parameterless constructor, which has already set the
		/// type and the property change handler.
		/// </summary>
		public SaleOrderSubTotalLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SaleOrderSubTotalLine"/> class
		/// using existing instance of this class.
		/// </summary>
		/// <param name="source">The existing instance.</param>
		protected SaleOrderSubTotalLine(SaleOrderSubTotalLine source) : this()
		{
			// The line list and the cached amounts are not set here, so a clone reads zero until
			// SetLines is called.
			Copy(source);
		}

		#endregion

		#region properties

		/// <summary>
		/// The _subTotalAmount private IAmount property.
		/// </summary>
		[NonSerialized]
		private IAmount _subTotalAmount;

		/// <summary>
		/// The _taxSubTotalAmount private IAmount property.
		/// </summary>
		[NonSerialized]
		private IAmount _taxSubTotalAmount;

		/// <summary>
		/// Gets or sets the SaleOrderLines ICollection.
		/// </summary>
		/// <value>The ICollection of SaleOrderLines.</value>
		protected IList<ISaleOrderLineBase> _lines { get; set; }

		#endregion

		#region methods

		/// <summary>
		/// Raises the on created event.
		/// </summary>
		private void OnCreated()
		{
			PropertyChanged += OnPropertyChangedEvent;
		}

		/// <summary>
		/// Clones this instance.
		/// </summary>
		/// <returns>A copy of the SaleOrderLine.</returns>
		public override ISAPISaleOrderLineBase Clone()
		{
			return new SaleOrderSubTotalLine(this);
		}

		#endregion

		#region ISaleOrderSubTotalLine Members
		/// <summary>
		/// The subTotal IAmount getter.
		/// </summary>
		IAmount IVoucherSubTotalLine.SubTotal { get { InitializeSubTotalAmount(); return _subTotalAmount; } }

		/// <summary>
		/// The subTotalForeign decimal getter.
		/// </summary>
		decimal IVoucherSubTotalLine.SubTotalForeign { get { return GetSubTotalAmountForeign(); } }

		/// <summary>
		/// The taxSubTotal IAmount getter.
		/// </summary>
		IAmount IVoucherSubTotalLine.TaxSubTotal { get { InitializeTaxSubTotalAmount(); return _taxSubTotalAmount; } }

		/// <summary>
		/// The taxSubTotalForeign decimal getter.
		/// </summary>
		decimal IVoucherSubTotalLine.TaxSubTotalForeign { get { return GetTaxSubTotalAmountForeign(); } }
		#endregion

		#region ISubTotalLine Members

		IAmount ISubTotalLine.SubTotal { get { return ((IVoucherSubTotalLine)this).SubTotal; } }

		decimal ISubTotalLine.SubTotalForeign { get { return GetSubTotalAmountForeign(); } }

		#endregion

		/// <summary>
		/// Sets the lines collection. Relocated from DataLayer to BusinessLayer.
		/// Overloaded method changes the type of the 'AllLines' parameter.
		/// </summary>
		/// <param name="collection">.</param>
		public void SetLines(IList<ISaleOrderLineBase> collection)
		{
			// The list is held by reference, not copied, so later changes to it are seen on the
			// next read.
			_lines = collection;
		}

		/// <summary>
		/// Initializes the subtotal amount.
		/// </summary>
		private void InitializeSubTotalAmount()
		{
			if (_lines == null)
			{
				// With no line list set, the subtotal reads zero and no line is ever enumerated.
				_subTotalAmount = new Amount(() => { return decimal.Zero; });
				return;
			}

			// Set the subtotal by summing all previous lines up to the subtotal line.
			_subTotalAmount = new Amount(() => { return GetLinesToSubTotal().Sum(l => l.Amount.Value); });
		}

		/// <summary>
		/// Initializes the Tax subtotal amount.
		/// </summary>
		private void InitializeTaxSubTotalAmount()
		{
			if (_lines == null)
			{
				_taxSubTotalAmount = new Amount(() => { return decimal.Zero; });
				return;
			}

			// Lines with no tax transaction add nothing to the tax sum, so an untaxed line is not
			// an error.
			_taxSubTotalAmount = new Amount(() => { return GetLinesToSubTotal().Where(line => line.TaxTransaction != null).Sum(line => line.TaxTransaction.EffectiveTaxAmount.Value); });
		}

		/// <summary>
		/// Gets the sub total amount foreign.
		/// </summary>
		/// <returns></returns>
		private decimal GetSubTotalAmountForeign()
		{
			if (_lines != null)
			{
				// A line with no foreign amount counts as zero, so a partly filled foreign
				// subtotal still sums.
				return GetLinesToSubTotal().Sum(l => l.AmountForeign.GetValueOrDefault(decimal.Zero));
			}
			return decimal.Zero;
		}

		/// <summary>
		/// Gets the tax sub total amount foreign.
		/// </summary>
		/// <returns></returns>
		private decimal GetTaxSubTotalAmountForeign()
		{
			if (_lines != null)
			{
				return GetLinesToSubTotal().Where(line => line.TaxTransaction != null)
					.Sum(line => line.TaxTransaction.EffectiveTaxAmountForeign);
			}
			return decimal.Zero;
		}

		/// <summary>
		/// Both amount fields are NonSerialized and come back null, so they are rebuilt here before
		/// any read.
		/// </summary>
		[OnDeserialized]
		private void OnDeserialized(StreamingContext streamingContext)
		{
			// Deserialize subtotals using correct algorithm
			InitializeSubTotalAmount();
			InitializeTaxSubTotalAmount();
		}

		private IEnumerable<IVoucherFinancialLine> GetLinesToSubTotal()
		{
			// Lines after this one are dropped, the rest are reversed and read back up to the
			// nearest subtotal line. For lines [A, S1, B, C, S2], S2 sums C and B only. If this
			// line is not in the list, every line from the end back to the last subtotal is
			// summed.
			return _lines
				.TakeWhile(l => l != this)//from the subtotal to the top
				.Reverse()//to the subtotal
				.TakeWhile(l => !(l is IVoucherSubTotalLine))//up until the previous subtotal...
				.OfType<IVoucherFinancialLine>();//now into only our financial lines...
		}

		/// <summary>
		/// The parameterless constructor runs first, so the type and handler are set before the
		/// dynamic values are applied.
		/// </summary>
		public static SaleOrderSubTotalLine CreateFromDynamic(dynamic dynamicQuoteLine)
		{
			var target = new SaleOrderSubTotalLine();
			SaleOrderLineBase.CreateFromDynamic(target, dynamicQuoteLine);
			return target;
		}
	}
}
