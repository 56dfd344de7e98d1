namespace VALNEVIK.Huxley.BusinessLayer.Entities 
{
	using System;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using VALNEVIK.Huxley.Services.API.Templates;
	using Microsoft.EntityFrameworkCore.Infrastructure;
	using VALNEVIK.Huxley.API.Entities;
	using VALNEVIK.Huxley.Utilities.Context;

	/// <summary>
	///  Misc'ly Line Template
	/// </summary> 
	[Serializable]
	public class SaleQuoteMiscellaneousLineTemplate : SaleQuoteFinancialLineTemplate, VALNEVIK.Huxley.Services.API.Templates.ISAPISaleQuoteMiscellaneousLineTemplate, VALNEVIK.Huxley.API.Entities.Lines.ISaleQuoteMiscellaneousLineTemplate
	{

		/// <summary>
		/// Type code 9 is one of the values listed in SaleQuoteLineTemplateBase_TypeIds, so these
		/// rows fall inside the template type range.
		/// </summary>
		[NonSerialized]
		public static int SaleQuoteMiscellaneousLineTemplate_TypeId = 9;
		
		/// <summary>
		/// Creates a new instance of the SaleQuoteMiscellaneousLineTemplate class.
		/// </summary>
		public SaleQuoteMiscellaneousLineTemplate()
		{
			// The field is written directly because the Type setter rejects changes; it replaces
			// the base class's 1 after the base constructor runs.
			_Type = 9;
		}
		
		/// <summary>
		/// Creates a new instance of the SaleQuoteMiscellaneousLineTemplate class.
		/// </summary>
		/// <param name="lazyLoader">ILazyLoader instance to be used for lazy loading.</param>
		public SaleQuoteMiscellaneousLineTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		
		// Copy constructor
		protected SaleQuoteMiscellaneousLineTemplate(SaleQuoteMiscellaneousLineTemplate source) : this()
		{
		  	// The copy runs after this(), so a cloned template keeps type 9 and its own
		  	// change-notification wiring.
		  	CopyEntity(source);
		}

        /// <summary>
        /// Deep-Clones the entire entity.
        /// </summary>
        public override VALNEVIK.Huxley.Services.API.Templates.ISAPISaleQuoteLineTemplateBase Clone()
        {
           return new SaleQuoteMiscellaneousLineTemplate(this);
        }

	}
}
