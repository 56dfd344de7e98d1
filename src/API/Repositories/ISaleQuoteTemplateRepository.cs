using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	/// <summary>
	///     return the available sale quote templates
	/// </summary>
	public interface ISaleQuoteTemplateRepository : IRepository<ISAPISaleQuoteTemplate>, IQueryableRepository<ISAPISaleQuoteTemplate>
	{
		#region Public Methods

		#region New Items

		/// <summary>
		/// Gets a new SAPISaleQuoteLine.
		/// </summary>
		/// <returns>A ISAPISaleQuoteLine.</returns>
		ISAPISaleQuoteLineTemplate GetNewLine();

		/// <summary>
		/// Gets a new SAPISaleQuoteItemLine.
		/// </summary>
		/// <returns>A ISAPISaleQuoteItemLine.</returns>
		ISAPISaleQuoteItemLineTemplate GetNewItemLine();

		/// <summary>
		/// Gets a new SAPISaleQuoteFinancialLine.
		/// </summary>
		/// <returns>A ISAPISaleQuoteFinancialLine.</returns>
		ISAPISaleQuoteFinancialLineTemplate GetNewFinancialLine();

		/// <summary>
		/// Gets a new SAPISaleQuoteFreightLine.
		/// </summary>
		/// <returns>A ISAPISaleQuoteFreightLine.</returns>
		ISAPISaleQuoteFreightLineTemplate GetNewFreightLine();

		/// <summary>
		/// Gets a new SAPISaleQuoteSubTotalLine.
		/// </summary>
		/// <returns>A ISAPISaleQuoteSubTotalLine.</returns>
		ISAPISaleQuoteSubTotalLineTemplate GetNewSubTotalLine();

		/// <summary>
		/// Gets a new ISAPISaleQuoteHeaderLine.
		/// </summary>
		/// <returns>A ISAPISaleQuoteHeaderLine.</returns>
		ISAPISaleQuoteHeaderLineTemplate GetNewHeaderLine();

		/// <summary>
		/// Gets a new SAPISaleQuoteTimeBillingLine.
		/// </summary>
		/// <returns>A ISAPISaleQuoteTimeBillingLine.</returns>
		ISAPISaleQuoteTimeBillingLineTemplate GetNewTimeBillingLine();

		/// <summary>
		/// Gets a new SAPISaleQuoteMiscellaneousLine.
		/// </summary>
		/// <returns>A ISAPISaleQuoteMiscellaneousLine.</returns>
		ISAPISaleQuoteMiscellaneousLineTemplate GetNewMiscellaneousLine();

		/// <summary>
		/// Gets a new SAPISaleQuoteProfessionalLine.
		/// </summary>
		/// <returns>A ISAPISaleQuoteProfessionalLine.</returns>
		ISAPISaleQuoteProfessionalLineTemplate GetNewProfessionalLine();

		/// <summary>
		///     returns a new SAPI quote template based on a sale quote
		/// </summary>
		/// <param name="saleQuoteEvent"></param>
		/// <returns></returns>
		ISAPISaleQuoteTemplate GetNewItem(ISAPISaleQuote saleQuoteEvent);
		
		#endregion
		
		/// <summary>
		/// Counts the templates that the supplied query matches, evaluated within the given unit of
		/// work.
		/// </summary>
		int GetItemCount(IUnitOfWork ds, IExecutableQuery<ISAPISaleQuoteTemplate> query);

		/// <summary>
		/// Reports whether the supplied query matches at least one template; use it when the count
		/// itself is not needed.
		/// </summary>
		bool HasAnyItems(IUnitOfWork ds, IExecutableQuery<ISAPISaleQuoteTemplate> query);

		/// <summary>
		///     Gets the SAPISaleQuoteTemplate objects that match the specified jobId
		/// </summary>
		/// <param name="uow"> </param>
		/// <param name="jobId"></param>
		/// <returns></returns>
		IEnumerable<ISAPISaleQuoteTemplate> GetQuoteTemplatesByJobId(IUnitOfWork uow, int jobId);

		/// <summary>
		///     create a template from the sale quote
		/// </summary>
		/// <param name="ds"> </param>
		/// <param name="saleQuote"></param>
		/// <param name="template"></param>
		void Save2Template(IUnitOfWork ds, ISAPISaleQuote saleQuote, ISAPISaleQuoteTemplate template);

		#endregion // Public Methods

		#region Public Properties

		/// <summary>
		/// Gaets the sale quote template lines by sale quote id.
		/// </summary>
		/// <param name="uow"> </param>
		/// <param name="saleEventId"></param>
		/// <returns></returns>
		IEnumerable<ISAPISaleLineProjection> GetSaleQuoteLines(IUnitOfWork uow, int saleEventId);

		#endregion // Public Properties
		
	}
}
