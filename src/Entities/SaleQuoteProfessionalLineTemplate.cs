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
	///  Professional Line Template
	/// </summary> 
	[Serializable]
	public class SaleQuoteProfessionalLineTemplate : SaleQuoteFinancialLineTemplate, VALNEVIK.Huxley.Services.API.Templates.ISAPISaleQuoteProfessionalLineTemplate, VALNEVIK.Huxley.API.Entities.Lines.ISaleQuoteProfessionalLineTemplate
	{

		/// <summary>
		/// Type code 10 is listed in SaleQuoteLineTemplateBase_TypeIds and marks professional line
		/// templates.
		/// </summary>
		[NonSerialized]
		public static int SaleQuoteProfessionalLineTemplate_TypeId = 10;
		
		/// <summary>
		/// Creates a new instance of the SaleQuoteProfessionalLineTemplate class.
		/// </summary>
		public SaleQuoteProfessionalLineTemplate()
		{
			// The field is written directly because the Type setter rejects any change; it
			// replaces the base class's default of 1.
			_Type = 10;
		}
		
		/// <summary>
		/// Creates a new instance of the SaleQuoteProfessionalLineTemplate class.
		/// </summary>
		/// <param name="lazyLoader">ILazyLoader instance to be used for lazy loading.</param>
		public SaleQuoteProfessionalLineTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		// Copy constructor
		protected SaleQuoteProfessionalLineTemplate(SaleQuoteProfessionalLineTemplate source) : this()
		{
		  	// The copy runs after this(), so a cloned template keeps type 10 and its own
		  	// change-notification wiring.
		  	CopyEntity(source);
		}

        /// <summary>
        /// Deep-Clones the entire entity.
        /// </summary>
        public override VALNEVIK.Huxley.Services.API.Templates.ISAPISaleQuoteLineTemplateBase Clone()
        {
           return new SaleQuoteProfessionalLineTemplate(this);
        }

	}
}
