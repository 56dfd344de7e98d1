namespace VALNEVIK.Huxley.BusinessLayer.Entities 
{
	using System;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using Huxley.Services.API.OrderQuotes;
	using Microsoft.EntityFrameworkCore.Infrastructure;
	using VALNEVIK.Huxley.API.Entities;
	using VALNEVIK.Huxley.Utilities.Context;

	/// <summary>
	///  Sale (Quote) Miscellaneous Line Entity
	/// </summary> 
	[Serializable]
	public class SaleQuoteMiscellaneousLine : SaleQuoteFinancialLine, Huxley.Services.API.OrderQuotes.ISAPISaleQuoteMiscellaneousLine, VALNEVIK.Huxley.API.Entities.Lines.ISaleQuoteMiscellaneousLine
	{

		/// <summary>
		/// Type code 11 separates miscellaneous quote lines from the template codes 9 and 10, which
		/// are stored in another table.
		/// </summary>
		[NonSerialized]
		public static int SaleQuoteMiscellaneousLine_TypeId = 11;
		
		/// <summary>
		/// Creates a new instance of the SaleQuoteMiscellaneousLine class.
		/// </summary>
		public SaleQuoteMiscellaneousLine()
		{
			// The field is written directly because the Type setter throws on any changed value.
			// The base constructor runs first and sets 1, and this line replaces it.
			_Type = 11;
		}
		
		/// <summary>
		/// Creates a new instance of the SaleQuoteMiscellaneousLine class.
		/// </summary>
		/// <param name="lazyLoader">ILazyLoader instance to be used for lazy loading.</param>
		public SaleQuoteMiscellaneousLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		
		// Copy constructor
		protected SaleQuoteMiscellaneousLine(SaleQuoteMiscellaneousLine other) : this()
		{
		  	// The copy is made after the constructor has set type 11, so the clone keeps the
		  	// miscellaneous type code.
		  	Copy(other);
		}

        /// <summary>
        /// Deep-Clones the entire entity.
        /// </summary>
        public override Huxley.Services.API.OrderQuotes.ISAPISaleQuoteLineBase Clone()
        {
           return new SaleQuoteMiscellaneousLine(this);
        }
		
		public static SaleQuoteMiscellaneousLine CreateFromDynamic(dynamic dynamicQuoteLine)
		{
				var result = new SaleQuoteMiscellaneousLine();
				// The shared financial-line logic fills in the instance created here, so the
				// result always has type 11, whatever the dynamic input holds.
				SaleQuoteFinancialLine.CreateFromDynamic(result, dynamicQuoteLine);
				return result;
		}
	}
}
