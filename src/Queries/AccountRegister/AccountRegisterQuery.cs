/*
 * Query over AccountRegister entities, exposed as ISAPIAccountRegister and filtered by
 * IAccountRegisterCriterion; the generic Query base does all the work, and the second constructor
 * builds from an existing query.
 */
using VALNEVIK.Huxley.BusinessLayer.Queries;
using VALNEVIK.Huxley.Services.API.Queries.AccountRegister;
using System.Linq.Expressions;
using VALNEVIK.Huxley.Services.API.Queries;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.AccountRegister
{
    public class AccountRegisterQuery : Query<Entities.AccountRegister, ISAPIAccountRegister, IAccountRegisterCriterion>, IAccountRegisterQuery
    {
        #region Constructors

        public AccountRegisterQuery()
        {
        }

        public AccountRegisterQuery(AccountRegisterQuery query)
            : base(query)
        {

        }

        #endregion
    }
}
