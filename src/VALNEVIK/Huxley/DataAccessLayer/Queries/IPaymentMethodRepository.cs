/*
 * Repository for ISAPIPaymentMethod entities, adding no members of its own.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.DataAccessLayer.Queries
{
    public interface IPaymentMethodRepository : IRepository<ISAPIPaymentMethod>
    {
    }
}
