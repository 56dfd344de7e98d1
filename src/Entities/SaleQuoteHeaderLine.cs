/*
 * Models a header line on a sale quote: a plain quote line base fixed to type 2 with no extra
 * fields. Clone copies an existing line. CreateFromDynamic starts from an empty header line and
 * fills it from a dynamic object through the base line helper.
 */
using System;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class SaleQuoteHeaderLine : SaleQuoteLineBase, Services.API.OrderQuotes.ISAPISaleQuoteHeaderLine, Huxley.API.Entities.Lines.ISaleQuoteHeaderLine, Huxley.API.Entities.Lines.IQuoteVoucherHeaderLine
	{
		#region Construction and Lifetime

		private void OnCreated()
		{
			PropertyChanged += OnPropertyChangedEvent;
		}

		public SaleQuoteHeaderLine()
		{
			// Set after the base constructor runs, so 2 replaces any type the base sets.
			_Type = 2;
			OnCreated();
		}

		public SaleQuoteHeaderLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		#endregion
		#region Methods
		#region Clone
		protected SaleQuoteHeaderLine(SaleQuoteHeaderLine source)
			: this()
		{
			// Copies from the source only after this() has set the type and the handler.
			CopyEntity(source);
		}

		public override Services.API.OrderQuotes.ISAPISaleQuoteLineBase Clone()
		{
			return new SaleQuoteHeaderLine(this);
		}
		#endregion
		#endregion
		#region Static Methods
		public static SaleQuoteHeaderLine CreateFromDynamic(dynamic dynamicQuoteLine)
		{
			var line = new SaleQuoteHeaderLine();
			// Uses the SaleQuoteLineBase helper, since header lines carry none of the financial
			// fields.
			SaleQuoteLineBase.CreateFromDynamic(line, dynamicQuoteLine);
			return line;
		}

		[NonSerialized]
		public static int SaleQuoteHeaderLine_TypeId = 2;
		#endregion
	}
}
