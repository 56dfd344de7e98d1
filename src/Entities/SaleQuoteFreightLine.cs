/*
 * Models a freight sale quote line as a financial quote line fixed to type 6 and adds no fields.
 * Cloning copies an existing line through the copy constructor. CreateFromDynamic starts from an
 * empty freight line and has the financial line helper fill it from a dynamic object.
 */
using System;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class SaleQuoteFreightLine : SaleQuoteFinancialLine, Services.API.OrderQuotes.ISAPISaleQuoteFreightLine, Huxley.API.Entities.Lines.ISaleQuoteFreightLine, Huxley.API.Entities.Lines.IQuoteVoucherFreightLine
	{
		#region Construction and Lifetime

		private void OnCreated()
		{
			PropertyChanged += OnPropertyChangedEvent;
		}

		public SaleQuoteFreightLine()
		{
			// Runs after the base constructors, so 6 replaces any type id they set.
			_Type = 6;
			OnCreated();
		}

		public SaleQuoteFreightLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		#endregion
		#region Methods
		#region Clone
		protected SaleQuoteFreightLine(SaleQuoteFreightLine source)
			: this()
		{
			// Copies from the source only after this() has set the type and the handler.
			Copy(source);
		}

		public override Services.API.OrderQuotes.ISAPISaleQuoteLineBase Clone()
		{
			return new SaleQuoteFreightLine(this);
		}
		#endregion
		#endregion
		#region Static Methods
		public static SaleQuoteFreightLine CreateFromDynamic(dynamic dynamicQuoteLine)
		{
			var line = new SaleQuoteFreightLine();
			// The helper fills the already typed instance rather than creating one.
			SaleQuoteFinancialLine.CreateFromDynamic(line, dynamicQuoteLine);
			return line;
		}

		/// <summary>
		/// Mirrors the _Type value set in the constructor.
		/// </summary>
		[NonSerialized]
		public static int SaleQuoteFreightLine_TypeId = 6;
		#endregion
	}
}
