/*
 * Gives payment methods the generic Repository<ISAPIPaymentMethod> behaviour for a product profile
 * and adds no members of its own.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.DataAccessLayer.Queries;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class PaymentMethodRepository : Repository<ISAPIPaymentMethod>, IPaymentMethodRepository
    {
        /// <summary>
        /// Being protected, this constructor can only be called from a derived class.
        /// </summary>
        protected PaymentMethodRepository(IProductProfile profile) : base(profile)
        {
        }
    }
}
