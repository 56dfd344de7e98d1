/*
 * Builds fixed filters over account-register rows. Each class captures the one integer given to
 * its constructor and stores in _expression a lambda that compares a single field (Month, Year or
 * AccountId) with that captured value.
 */
using VALNEVIK.Huxley.Services.API.Queries.AccountRegister;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries;
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.AccountRegister
{
    public class AccountRegisterMonthCriterion : InvocationCriterion<VALNEVIK.Huxley.BusinessLayer.Entities.AccountRegister>, IAccountRegisterCriterion
    {
        public AccountRegisterMonthCriterion(int month)
        {
            // The lambda only tests Month for equality, so nothing checks the range here. A month
            // of 0 or 13 is accepted and matches only rows that hold that same number.
            _expression = (VALNEVIK.Huxley.BusinessLayer.Entities.AccountRegister s) => s.Month == month;
        }
    }

    public class AccountRegisterYearCriterion : InvocationCriterion<VALNEVIK.Huxley.BusinessLayer.Entities.AccountRegister>, IAccountRegisterCriterion
    {
        public AccountRegisterYearCriterion(int year)
        {
            _expression = (VALNEVIK.Huxley.BusinessLayer.Entities.AccountRegister s) => s.Year == year;
        }
    }

    public class AccountIdCriterion : InvocationCriterion<VALNEVIK.Huxley.BusinessLayer.Entities.AccountRegister>, IAccountRegisterCriterion
    {
        public AccountIdCriterion(int accountId)
        {
            _expression = (VALNEVIK.Huxley.BusinessLayer.Entities.AccountRegister s) => s.AccountId == accountId;
        }
    }
}
