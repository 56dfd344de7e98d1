/*
 * Query over AccountBudget entities, exposed as ISAPIAccountBudget and filtered by
 * IAccountBudgetCriterion; the generic Query base does all the work, and the second constructor
 * builds from an existing query.
 */
using VALNEVIK.Huxley.BusinessLayer.Queries;
using VALNEVIK.Huxley.Services.API.Queries.AccountBudget;
using System.Linq.Expressions;
using VALNEVIK.Huxley.Services.API.Queries;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.AccountBudget
{
    public class AccountBudgetQuery : Query<Entities.AccountBudget,ISAPIAccountBudget , IAccountBudgetCriterion>, IAccountBudgetQuery
    {
        #region Constructors

        public AccountBudgetQuery()
        {
        }

        public AccountBudgetQuery(AccountBudgetQuery query)
            : base(query)
        {

        }

        #endregion
    }
}
