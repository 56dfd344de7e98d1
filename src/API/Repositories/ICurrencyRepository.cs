using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    /// <summary>
    /// Currency repository with lookups by code and checks that tell where a currency is in use.
    /// </summary>
    public interface ICurrencyRepository : IRepository<ISAPICurrency>
    {
        ISAPICurrency GetCurrencyByCode(IUnitOfWork uow, string code);

        /// <summary>
        /// True when the code is not taken yet or names only one currency.
        /// </summary>
        bool CheckCodeIsUnusedOrUnique(IUnitOfWork uow, string code);

        /// <summary>
        /// Tells if a specified currency ID is referenced in any Cards.
        /// </summary>
        /// <param name="ds">A SimpleAccounts data session.</param>
        /// <param name="currencyId">The ID of a currency.</param>
        /// <returns>Boolean if condition was satisfied.</returns>
        bool IsCurrencyReferencedByCard(IUnitOfWork ds, int currencyId);

        /// <summary>
        /// Tells if a specified currency ID is referenced in any Accounts. (This is a pretty moot check!)
        /// </summary>
        /// <param name="ds">A SimpleAccounts data session.</param>
        /// <param name="accountId">The ID of a currency.</param>
        /// <returns>Boolean if condition was satisfied.</returns>
        bool IsCurrencyReferencedByAccount(IUnitOfWork ds, int accountId);

        /// <summary>
        /// Tells if a currency is referenced by any transactions.
        /// </summary>
        /// <param name="ds">a data session object</param>
        /// <param name="code">a currency code</param>
        /// <returns>false if no references are found, otherwise true.</returns>
        bool IsCurrencyReferencedByTransaction(IUnitOfWork ds, string code);

        /// <summary>
        /// Tells if the currency list is empty.
        /// </summary>
        /// <param name="ds">a data session object</param>
        /// <returns>True if no currencies are found, otherwise false.</returns>
        bool IsCurrencyListEmpty(IUnitOfWork ds);
    }
}
