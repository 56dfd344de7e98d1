/*
 * Binds the tax transaction component manager base to expensed components, inheriting lookup,
 * insert, update and delete unchanged from that base.
 */
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class TaxTransactionExpensedComponentManager : TaxTransactionComponentManager<ISAPIExpensedComponent, ExpensedComponent>, ITaxTransactionExpensedComponentManager {

        public TaxTransactionExpensedComponentManager(IUnitOfWork dc) : base(dc) { }
    }
}
