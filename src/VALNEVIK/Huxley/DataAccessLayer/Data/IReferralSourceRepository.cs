/*
 * A repository of ISAPIReferralSource records that adds no members to IRepository.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.DataAccessLayer.Data
{
    public interface IReferralSourceRepository : IRepository<ISAPIReferralSource>
    {
    }
}
