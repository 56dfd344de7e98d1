/*
 * Binds the tax transaction component manager base to post-event components. It adds no behaviour
 * of its own beyond that base.
 */
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class TaxTransactionPostEventComponentManager : TaxTransactionComponentManager<ISAPIPostEventComponent, PostEventComponent>, ITaxTransactionPostEventComponentManager
    {
        public TaxTransactionPostEventComponentManager(IUnitOfWork dc) : base(dc) { }
    }
}
