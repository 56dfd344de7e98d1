/*
 * Represents a purchase quote line with type code 9, created empty, with loader services, or as a
 * copy through Clone.
 */
using System;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class PurchaseQuoteAdjustmentLine : PurchaseQuoteFinancialLine, ISAPIPurchaseQuoteAdjustmentLine
	{
		public PurchaseQuoteAdjustmentLine()
		{
			// Matches PurchaseQuoteAdjustmentLine_TypeId below, and both other constructors chain
			// here, so every instance gets it.
			_Type = 9;
		}

		public PurchaseQuoteAdjustmentLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		protected PurchaseQuoteAdjustmentLine(PurchaseQuoteAdjustmentLine other)
			: this()
		{
			Copy(other);
		}

		public override ISAPIPurchaseQuoteLineBase Clone()
		{
			// The copy constructor sets the type code before Copy takes the other line's values.
			return new PurchaseQuoteAdjustmentLine(this);
		}

		[NonSerialized]
		public static int PurchaseQuoteAdjustmentLine_TypeId = 9;
	}
}
