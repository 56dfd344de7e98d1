/*
 * Binds the tax transaction component manager base to claimable components. It adds no behaviour
 * of its own beyond that base.
 */
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class TaxTransactionClaimableComponentManager : TaxTransactionComponentManager<ISAPIClaimableComponent, ClaimableComponent>, ITaxTransactionClaimableComponentManager {

        public TaxTransactionClaimableComponentManager(IUnitOfWork dc) : base(dc) { }
    }
}
