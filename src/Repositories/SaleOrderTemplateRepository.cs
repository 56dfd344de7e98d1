using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.API.Entities.Lines;
using TSaleOrderFinancialLineTemplate = VALNEVIK.Huxley.BusinessLayer.Entities.SaleOrderFinancialLineTemplate;
using TSaleOrderLineTemplate = VALNEVIK.Huxley.BusinessLayer.Entities.SaleOrderLineTemplate;
using TSaleOrderLineTemplateBase = VALNEVIK.Huxley.BusinessLayer.Entities.SaleOrderLineTemplateBase;
using TSaleOrderTemplate = VALNEVIK.Huxley.BusinessLayer.Entities.SaleOrderTemplate;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
	/// <summary>
	/// Entity repository
	/// </summary>
	public class SaleOrderTemplateRepository : Repository<ISAPISaleOrderTemplate>, ISaleOrderTemplateRepository, ICombineAccounts, ICombineCards, ICombineTaxCodes
	{
		#region Variables

		/// <summary>
		/// The factory used for creating new item and line instances
		/// </summary>
		private readonly ISaleOrderTemplateFactory _factory;

		#endregion Variables

		#region Constructors

		/// <summary>
		/// Instantiate a new instance of this class
		/// </summary>
		/// <param name="profile"></param>
		internal SaleOrderTemplateRepository(IProductProfile profile)
			: base(profile)
		{
			// Assumes the base repository's factory for this profile is an
			// ISaleOrderTemplateFactory; any other factory makes the cast throw at construction.
			_factory = (ISaleOrderTemplateFactory)GetFactory();
		}

		#endregion Constructors

		#region ISaleOrderTemplateRepository Members

		/// <summary>
		/// Get a new item instance from the factory
		/// </summary>
		/// <param name="saleOrderEvent">Sale order the new template is based on</param>
		/// <returns>New instance</returns>
		public ISAPISaleOrderTemplate GetNewItem(ISAPISaleOrder saleOrderEvent)
		{
			return _factory.GetNewItem(saleOrderEvent);
		}

		/// <summary>
		/// Get a new line instance from the factory
		/// </summary>
		/// <returns>New line instance</returns>
		public ISAPISaleOrderLineTemplate GetNewLine()
		{
			return _factory.GetNewLine();
		}

		/// <summary>
		/// Get a new item line instance from the factory
		/// </summary>
		/// <returns>New item line</returns>
		public ISAPISaleOrderItemLineTemplate GetNewItemLine()
		{
			return _factory.GetNewItemLine();
		}

		/// <summary>
		/// Get a new financial line instance from the factory
		/// </summary>
		/// <returns>New financial line</returns>
		public ISAPISaleOrderFinancialLineTemplate GetNewFinancialLine()
		{
			return _factory.GetNewFinancialLine();
		}

		/// <summary>
		/// Get a new Freight line instance from the factory
		/// </summary>
		/// <returns>New Freight line</returns>
		public ISAPISaleOrderFreightLineTemplate GetNewFreightLine()
		{
			return _factory.GetNewFreightLine();
		}

		/// <summary>
		/// Get a new Header line instance from the factory
		/// </summary>
		/// <returns>New Header line</returns>
		public ISAPISaleOrderHeaderLineTemplate GetNewHeaderLine()
		{
			return _factory.GetNewHeaderLine();
		}

		/// <summary>
		/// Get a new Sub Total line instance from the factory
		/// </summary>
		/// <returns>New Sub Total line</returns>
		public ISAPISaleOrderSubTotalLineTemplate GetNewSubTotalLine()
		{
			return _factory.GetNewSubTotalLine();
		}

		/// <summary>
		/// Get a new time billing line instance from the factory
		/// </summary>
		/// <returns>New time billing line</returns>
		public ISAPISaleOrderTimeBillingLineTemplate GetNewTimeBillingLine()
		{
			return _factory.GetNewTimeBillingLine();
		}

		/// <summary>
		/// Get a new miscellaneous line instance from the factory
		/// </summary>
		/// <returns>New miscellaneous line</returns>
		public ISAPISaleOrderMiscellaneousLineTemplate GetNewMiscellaneousLine()
		{
			return _factory.GetNewMiscellaneousLine();
		}

		/// <summary>
		/// Get a new professional line instance from the factory
		/// </summary>
		/// <returns>New professional line</returns>
		public ISAPISaleOrderProfessionalLineTemplate GetNewProfessionalLine()
		{
			return _factory.GetNewProfessionalLine();
		}

		/// <summary>
		/// Get a collection of all templates
		/// </summary>
		/// <param name="ds">Data source</param>
		/// <param name="query">Query to perform on the data source</param>
		/// <returns>Collection of items read</returns>
		public IEnumerable<ISAPISaleOrderTemplate> GetItems(IUnitOfWork ds, IExecutableQuery<ISAPISaleOrderTemplate> query)
		{
			// The query runs over every template from the data source and decides itself what to
			// filter and return.
			return query.DoQuery(GetAllItems(ds));
		}

		/// <summary>
		/// Returns true if there are any entities in the backing store that match the supplied query
		/// </summary>
		/// <param name="uow">Unit of work</param>
		/// <param name="query">Query to perform on the data source</param>
		/// <returns>True if there are any entities in the backing store that match the supplied query</returns>
		public bool HasAnyItems(IUnitOfWork uow, IExecutableQuery<ISAPISaleOrderTemplate> query)
		{
			var ds = uow.GetTable<TSaleOrderTemplate>();
			// The query is run straight against the template table, so the existence check can
			// happen in the store without loading any templates.
			return query.DoQueryAny(ds);
		}

		/// <summary>
		/// Return the same line object type from the other object
		/// </summary>
		/// <param name="line">Other object</param>
		/// <returns>TSaleOrderLineTemplateBase object</returns>
		private ISaleOrderLineTemplateBase GetLineType(ISaleOrderLineTemplateBase line)
		{
			// Checks run in this order and the first match wins, so a line that implements more
			// than one of these interfaces gets the earlier type; if a new line interface derives
			// from one tested here, test it first. Any line that matches none of these, financial
			// lines included, becomes a professional line rather than raising an error.
			if (line is ISaleOrderLineTemplate)
				return GetNewLine();

			if (line is ISaleOrderItemLineTemplate)
				return GetNewItemLine();

			if (line is ISaleOrderFreightLineTemplate)
				return GetNewFreightLine();

			if (line is ISaleOrderSubTotalLineTemplate)
				return GetNewSubTotalLine();

			if (line is ISaleOrderHeaderLineTemplate)
				return GetNewHeaderLine();

			if (line is ISaleOrderTimeBillingLineTemplate)
				return GetNewTimeBillingLine();

			if (line is ISaleOrderMiscellaneousLineTemplate)
				return GetNewMiscellaneousLine();

			return GetNewProfessionalLine();
		}

		/// <summary>
		/// Prepare a new template as a duplicate from an existing instance,
		/// including its credit terms and lines.
		/// </summary>
		/// <param name="other">Existing instance</param>
		/// <returns>Result duplicate</returns>
		public override ISAPISaleOrderTemplate GetDuplicateItem(ISAPISaleOrderTemplate other)
		{
			// The base copy handles the template's own fields; credit terms and lines are added
			// here on top of it.
			var template = base.GetDuplicateItem(other);
			// Credit terms are copied into the duplicate's existing credit terms object, so the
			// duplicate never shares that object with the source.
			InterfaceCopier.CopyReferenceAndValueType(template.CreditTerms, other.CreditTerms);

			foreach (var line in other.Lines)
			{
				// Each line is rebuilt as a fresh instance of the same kind so that the copy does
				// not share line objects with the source template.
				var newLine = GetLineType(line);
				// Only value types are copied onto the new line, so reference members of the
				// source line are not carried into the duplicate.
				newLine.CopyValueTypes(line, false);
				template.Lines.Add(newLine);
			}

			return template;
		}

		/// <summary>
		/// Get the number of items that match the query
		/// </summary>
		/// <param name="uow">Unit of work</param>
		/// <param name="query">Query to perform on the data source</param>
		/// <returns>The number of items that match the query</returns>
		public int GetItemCount(IUnitOfWork uow, IExecutableQuery<ISAPISaleOrderTemplate> query)
		{
			var ds = uow.GetTable<TSaleOrderTemplate>();
			// As with the existence check, counting is left to the store rather than done in
			// memory.
			return query.DoQueryCount(ds);
		}

		/// <summary>
		/// Get all Order Templates that is refer to a particular job id
		/// </summary>
		/// <param name="uow">Unit of work</param>
		/// <param name="jobId">Job Id</param>
		/// <returns></returns>
		public IEnumerable<ISAPISaleOrderTemplate> GetOrderTemplatesByJobId(IUnitOfWork uow, int jobId)
		{
			// Only financial lines carry a job, so a template matches when any one of its
			// financial lines points at the job; templates whose lines have no job are never
			// returned. The result is a deferred query and runs only when it is enumerated, so the
			// unit of work must still be open at that point.
			var orderTemplates = uow.GetTable<TSaleOrderTemplate>()
									.Where(t => t.SaleOrderLineTemplate.OfType<TSaleOrderFinancialLineTemplate>().Any(l => l.JobId == jobId));

			return orderTemplates;
		}

		public IEnumerable<VALNEVIK.Huxley.Services.API.Entities.ISAPISaleLineProjection> GetSaleOrderLines(IUnitOfWork uow, int saleEventId)
		{
			// The id is the template's. Only time billing lines are returned, and the inner join
			// drops a line whose ActivityId matches no activity.
			return (from line in uow.GetTable<TSaleOrderLineTemplateBase>().OfType<SaleOrderTimeBillingLineTemplate>()
					join act in uow.GetTable<Activity>() on line.ActivityId equals act.RecordID
					where line.ParentSaleOrderTemplateId == saleEventId
					select new SaleLineProjection { Activity = act }).ToList();
		}
		#endregion ISaleOrderTemplateRepository Members

		/// <summary>
		/// Save a sale order to a sale order template (old or new)
		/// </summary>
		/// <param name="ds">Unit of work</param>
		/// <param name="saleOrder">SaleOrderEvent object containing information to be used in the template</param>
		/// <param name="template">Template that will be used (null for new instance)</param>
		public void Save2Template(IUnitOfWork ds, ISAPISaleOrder saleOrder, ISAPISaleOrderTemplate template)
		{
			// The factory fills either the given template or a new one when the template is null;
			// the unit of work is not used here.
			_factory.Save2Template(saleOrder, template);
		}

		void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
		{
			// Updates every financial line template whose account is the secondary account so that
			// it points at the primary account. The filter is on the base line type, so line kinds
			// without an account column are left alone.
			unitOfWork.UpdateSet<TSaleOrderLineTemplateBase, TSaleOrderFinancialLineTemplate>(
				_x => _x.AccountId == accountPair.SecondaryAccountId,
				new ColumnAssignment<TSaleOrderFinancialLineTemplate, int?>(_x => _x.AccountId, accountPair.PrimaryAccountId, unitOfWork.Connection)
			);
		}

		void ICombineCards.CombineCards(IUnitOfWork unitOfWork, ICardPair cardPair)
		{
			// The customer card and the salesperson are separate columns that can both point at
			// the same card, so each gets its own update; running only one would leave templates
			// still pointing at the secondary card through the other.
			unitOfWork.UpdateSet<TSaleOrderTemplate, TSaleOrderTemplate>(
				_x => _x.CardId == cardPair.SecondaryCardId,
				new ColumnAssignment<TSaleOrderTemplate, int?>(_x => _x.CardId, cardPair.PrimaryCardId, unitOfWork.Connection)
			);

			unitOfWork.UpdateSet<TSaleOrderTemplate, TSaleOrderTemplate>(
				_x => _x.SalesPersonId == cardPair.SecondaryCardId,
				new ColumnAssignment<TSaleOrderTemplate, int?>(_x => _x.SalesPersonId, cardPair.PrimaryCardId, unitOfWork.Connection)
			);
		}

		public void CombineTaxCodes(IUnitOfWork unitOfWork, ITaxCodePair taxCodePair)
		{
			// Every financial line kind using the secondary tax code is repointed to the primary one.
			unitOfWork.UpdateSet<TSaleOrderLineTemplateBase, TSaleOrderFinancialLineTemplate>(
				_x => _x.TaxCodeId == taxCodePair.SecondaryTaxCodeId,
				new ColumnAssignment<TSaleOrderFinancialLineTemplate, int?>(_x => _x.TaxCodeId, taxCodePair.PrimaryTaxCodeId, unitOfWork.Connection)
			);
		}
	}
}
