/*
 * Activity repository offering a lookup by identifier within a unit of work, plus checks for
 * references to accounts and tax codes.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.TimeBilling;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface IActivityRepository: IRepository<ISAPIActivity>
    {
        ISAPIActivity GetActivityByIdentifier(IUnitOfWork dataSession, string identifier);

        /// <summary>
        /// Both reference checks take an IDataSession rather than an IUnitOfWork.
        /// </summary>
        bool IsAccountReferenced(IDataSession dataSession, int accountId);
        bool IsTaxCodeReferenced(IDataSession dataSession, int taxCodeId);
    }
}
