/*
 * Stores, queries and builds purchase order templates through a unit of work, and hands all
 * construction of new templates and lines to a factory fetched from the base repository.
 * Duplicating a template copies its credit terms and rebuilds each line as a new object of the
 * matching line kind. Queries run against the PurchaseOrderTemplate table. The combine methods
 * rewrite foreign keys in bulk when two accounts, cards or tax codes are merged, moving rows from
 * the secondary id to the primary id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
	public class PurchaseOrderTemplateRepository : Repository<ISAPIPurchaseOrderTemplate>, IPurchaseOrderTemplateRepository, ICombineAccounts, ICombineCards, ICombineTaxCodes
	{
		/// <summary>
		/// Cast once in the constructor, so a factory of another type throws InvalidCastException
		/// when the repository is built.
		/// </summary>
		private readonly BusinessLayer.API.EntityFactories.IPurchaseOrderTemplateFactory _factory;

		internal PurchaseOrderTemplateRepository(IProductProfile profile) : base(profile)
		{
			_factory = (BusinessLayer.API.EntityFactories.IPurchaseOrderTemplateFactory)GetFactory();
		}
		
		/// <summary>
		/// Builds on the base duplicate: credit terms are copied into the existing CreditTerms
		/// object of newItem, and each source line is appended as a new factory-made line filled
		/// with CopyValueTypes, so the copy holds its own line objects rather than the ones in
		/// other.
		/// </summary>
		public override ISAPIPurchaseOrderTemplate GetDuplicateItem(ISAPIPurchaseOrderTemplate other)
		{
			var newItem = base.GetDuplicateItem(other);

			InterfaceCopier.CopyReferenceAndValueType(newItem.CreditTerms, other.CreditTerms);

			foreach (var line in other.Lines)
			{
				// Chosen per source line so the copied line keeps the same line subtype as the
				// original.
				var newLine = GetLineType(line);

				LinqEntityCopier.CopyValueTypes(newLine, line);
				newItem.Lines.Add(newLine);
			}

			return newItem;
		}

		public IEnumerable<ISAPIPurchaseOrderTemplate> GetItems(IUnitOfWork ds, IExecutableQuery<ISAPIPurchaseOrderTemplate> query)
		{
			// The query's filtering is applied to every template that GetAllItems returns for this
			// unit of work.
			return query.DoQuery(GetAllItems(ds));
		}

		public int GetItemCount(IUnitOfWork uow,  IExecutableQuery<ISAPIPurchaseOrderTemplate> query)
		{
			var formDs = uow.GetTable<PurchaseOrderTemplate>(false);
			// Count and existence checks run directly on the template table rather than through
			// GetAllItems.
			return query.DoQueryCount(formDs);
		}

		public bool HasAnyItems(IUnitOfWork uow, IExecutableQuery<ISAPIPurchaseOrderTemplate> query)
		{
			var formDs = uow.GetTable<PurchaseOrderTemplate>(false);
			return query.DoQueryAny(formDs);
		}

		public IEnumerable<ISAPIPurchaseOrderTemplate> GetOrderTemplatesByJobId(IUnitOfWork uow, int jobId)
		{
			// A template matches only if it has at least one financial line with this job id, so
			// templates without financial lines never match.
			return from s in uow.GetTable<PurchaseOrderTemplate>(false)
				   where s.PurchaseOrderLineTemplate.OfType<PurchaseOrderFinancialLineTemplate>().Any((l) => l.JobId == jobId)
				   select s;
		}

		public void Save2Template(IUnitOfWork ds, ISAPIPurchaseOrder purchaseOrder, ISAPIPurchaseOrderTemplate template)
		{
			_factory.Save2Template(purchaseOrder, template);
		}
	
		/// <summary>
		/// Checks run in order and the first matching interface wins; a line that matches none of
		/// the five interfaces becomes a new header line.
		/// </summary>
		private IPurchaseOrderLineTemplateBase GetLineType(IPurchaseOrderLineTemplateBase line)
		{
			if (line is IPurchaseOrderLineTemplate)
				return GetNewLine();

			if (line is Huxley.API.Entities.Lines.IPurchaseOrderItemLineTemplate)
				return GetNewItemLine();

			if (line is IPurchaseOrderFreightLineTemplate)
				return GetNewFreightLine();

			if (line is Huxley.API.Entities.Lines.IPurchaseOrderMiscellaneousLineTemplate)
				return GetNewMiscellaneousLine();

			if (line is Huxley.API.Entities.Lines.IPurchaseOrderProfessionalLineTemplate)
				return GetNewProfessionalLine();

			if (line is Huxley.API.Entities.Lines.IPurchaseOrderSubTotalLineTemplate)
				return GetNewSubTotalLine();

			return GetNewHeaderLine();
		}

		public ISAPIPurchaseOrderTemplate GetNewItem(ISAPIPurchaseOrder purchaseOrder)
		{
			return _factory.GetNewItem(purchaseOrder);
		}

		public ISAPIPurchaseOrderLineTemplate GetNewLine()
		{
			return _factory.GetNewLine();
		}

		public ISAPIPurchaseOrderFinancialLineTemplate GetNewFinancialLine()
		{
			return _factory.GetNewFinancialLine();
		}

		public ISAPIPurchaseOrderFreightLineTemplate GetNewFreightLine()
		{
			return _factory.GetNewFreightLine();
		}

		public ISAPIPurchaseOrderMiscellaneousLineTemplate GetNewMiscellaneousLine()
		{
			return _factory.GetNewMiscellaneousLine();
		}

		public ISAPIPurchaseOrderProfessionalLineTemplate GetNewProfessionalLine()
		{
			return _factory.GetNewProfessionalLine();
		}

		public ISAPIPurchaseOrderHeaderLineTemplate GetNewHeaderLine()
		{
			return _factory.GetNewHeaderLine();
		}

		public ISAPIPurchaseOrderItemLineTemplate GetNewItemLine()
		{
			return _factory.GetNewItemLine();
		}

		public ISAPIPurchaseOrderSubTotalLineTemplate GetNewSubTotalLine()
		{
			return _factory.GetNewSubTotalLine();
		}

		void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
		{
			// Example: merging secondary account 7 into primary account 3 sets AccountId to 3 on
			// every financial line template whose AccountId is 7.
			unitOfWork.UpdateSet<PurchaseOrderLineTemplateBase, PurchaseOrderFinancialLineTemplate>(x => x.AccountId == accountPair.SecondaryAccountId, new ColumnAssignment<PurchaseOrderFinancialLineTemplate, int?>(x => x.AccountId, accountPair.PrimaryAccountId, unitOfWork.Connection));
		}

		void ICombineCards.CombineCards(IUnitOfWork unitOfWork, ICardPair cardPair)
		{
			// Card ids live on the template itself, so here the template table is updated instead
			// of the line table.
			unitOfWork.UpdateSet<PurchaseOrderTemplate, PurchaseOrderTemplate>(x => x.CardId == cardPair.SecondaryCardId, new ColumnAssignment<PurchaseOrderTemplate, int?>(x => x.CardId, cardPair.PrimaryCardId, unitOfWork.Connection));
		}

		public void CombineTaxCodes(IUnitOfWork unitOfWork, ITaxCodePair taxCodePair)
		{
			// Works like the account merge, but on TaxCodeId: financial line templates with the
			// secondary tax code are moved to the primary tax code.
			unitOfWork.UpdateSet<PurchaseOrderLineTemplateBase, PurchaseOrderFinancialLineTemplate>(x => x.TaxCodeId == taxCodePair.SecondaryTaxCodeId, new ColumnAssignment<PurchaseOrderFinancialLineTemplate, int?>(x => x.TaxCodeId, taxCodePair.PrimaryTaxCodeId, unitOfWork.Connection));
		}
	}
}
