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
	///  Professional Line
	/// </summary> 
	[Serializable]
	public class SaleQuoteProfessionalLine : SaleQuoteFinancialLine, VALNEVIK.Huxley.Services.API.OrderQuotes.ISAPISaleQuoteProfessionalLine, VALNEVIK.Huxley.API.Entities.Lines.ISaleQuoteProfessionalLine
	{

		/// <summary>
		/// Type code 12 marks professional quote lines and is distinct from the professional
		/// template code 10.
		/// </summary>
		[NonSerialized]
		public static int SaleQuoteProfessionalLine_TypeId = 12;
		
		/// <summary>
		/// Creates a new instance of the SaleQuoteProfessionalLine class.
		/// </summary>
		public SaleQuoteProfessionalLine()
		{
			// The field is written directly because the Type setter throws on any changed value;
			// it replaces the 1 set by the base constructor.
			_Type = 12;
		}
		
		/// <summary>
		/// Creates a new instance of the SaleQuoteProfessionalLine class.
		/// </summary>
		/// <param name="lazyLoader">ILazyLoader instance to be used for lazy loading.</param>
		public SaleQuoteProfessionalLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		
		// Copy constructor
		protected SaleQuoteProfessionalLine(SaleQuoteProfessionalLine other) : this()
		{
		  	// The copy is made after the constructor sets type 12, so the clone keeps the
		  	// professional type code.
		  	Copy(other);
		}

        /// <summary>
        /// Deep-Clones the entire entity.
        /// </summary>
        public override VALNEVIK.Huxley.Services.API.OrderQuotes.ISAPISaleQuoteLineBase Clone()
        {
           return new SaleQuoteProfessionalLine(this);
        }
		
		public static SaleQuoteProfessionalLine CreateFromDynamic(dynamic dynamicQuoteLine)
		{
				var result = new SaleQuoteProfessionalLine();
				// The financial-line helper fills in an instance that is already a professional
				// line, so the result always has type 12.
				SaleQuoteFinancialLine.CreateFromDynamic(result, dynamicQuoteLine);
				return result;
		}
	}
}
