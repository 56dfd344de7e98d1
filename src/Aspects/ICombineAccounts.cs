/*
 * Declares an aspect that combines a pair of accounts within a given unit of work.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Aspects
{
    public interface ICombineAccounts : IAspect
    {
        void CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair);
    }
}
