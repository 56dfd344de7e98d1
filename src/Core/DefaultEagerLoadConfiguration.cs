/*
 * Registers eager loading of the Term navigation for the purchase and sale event, order and quote
 * entities and their templates. Each registration passes RegisterIncludes, inherited from
 * EagerLoadConfiguration, a function that takes a query for one entity type and returns it with
 * Include(e => e.Term) added.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Core
{
	using global::VALNEVIK.Huxley.BusinessLayer.Entities;
	using global::VALNEVIK.Huxley.DataAccessLayer.Data;
	using Microsoft.EntityFrameworkCore;

	internal class DefaultEagerLoadConfiguration : EagerLoadConfiguration
	{
		#region Constructors

		public DefaultEagerLoadConfiguration()
		{
			// Calling SetupIncludes here means every registration is in place as soon as the
			// object is constructed.
			this.SetupIncludes();
		}

		#endregion

		#region Private Methods

		private void SetupIncludes()
		{
			// RegisterIncludes is generic per entity type, so the same Term include is written
			// once for each concrete type.
			RegisterIncludes<PurchaseEvent>(q => q.Include(e => e.Term));
			RegisterIncludes<PurchaseEventTemplate>(q => q.Include(e => e.Term));
			RegisterIncludes<PurchaseOrder>(q => q.Include(e => e.Term));
			RegisterIncludes<PurchaseOrderTemplate>(q => q.Include(e => e.Term));
			RegisterIncludes<PurchaseQuote>(q => q.Include(e => e.Term));
			RegisterIncludes<PurchaseQuoteTemplate>(q => q.Include(e => e.Term));
			RegisterIncludes<SaleEvent>(q => q.Include(e => e.Term));
			RegisterIncludes<SaleEventTemplate>(q => q.Include(e => e.Term));
			RegisterIncludes<SaleOrder>(q => q.Include(e => e.Term));
			RegisterIncludes<SaleOrderTemplate>(q => q.Include(e => e.Term));
			RegisterIncludes<SaleQuote>(q => q.Include(e => e.Term));
			RegisterIncludes<SaleQuoteTemplate>(q => q.Include(e => e.Term));
		}

		#endregion
	}
}
