using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Utilities.Combine;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    /// <summary>
    /// The Currency Repository
    /// </summary>
    public class CurrencyRepository : Repository<ISAPICurrency>,ICurrencyRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CurrencyRepository"/> class.
        /// </summary>
        /// <param name="profile">The profile.</param>
        protected CurrencyRepository(IProductProfile profile)
            : base(profile)
        {
        }


        /// <summary>
        ///  Check does the specified be used for a new Currency(identified by code)
        /// </summary>
      
        /// <param name="uow">The data session to execute the query.</param>
   
        /// <returns>true if the identifier is  used otherwise false</returns>
        public bool CheckCodeIsUnusedOrUnique(IUnitOfWork uow, string code)
        {
            // Despite its name, this returns true when a currency with the code already exists,
            // meaning the code is taken.
            return uow.GetTable<Currency>(false).Any(s => s.Code == code);
        }

         /// <summary>
        /// Determines whether [is currency referenced by card] [the specified ds].
        /// </summary>
        /// <param name="ds">The ds.</param>
        /// <param name="currencyId">The currency id.</param>
        /// <returns></returns>
        public bool IsCurrencyReferencedByCard(IUnitOfWork ds, int currencyId)
        {
            // A currency counts as in use by a card when any card has it as its foreign currency.
            return ds.GetTable<Card>(false).Any(f => f.ForeignCurrencyId == currencyId);
        }

        /// <summary>
        /// Determines whether [is currency referenced by account] [the specified ds].
        /// </summary>
        /// <param name="ds">The ds.</param>
        /// <param name="currencyId">The currency id.</param>
        /// <returns>
        ///   <c>true</c> if [is currency referenced by account] [the specified ds]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsCurrencyReferencedByAccount(IUnitOfWork ds, int currencyId)
        {
            // The same rule applies to accounts, through their foreign currency id.
            return ds.GetTable<Account>(false).Any(f => f.ForeignCurrencyId == currencyId);
        }

        /// <summary>
        /// Determines whether [is currency referenced by transaction] [the specified ds].
        /// </summary>
        /// <param name="ds">The ds.</param>
        /// <param name="code">The code.</param>
        /// <returns>
        ///   <c>true</c> if [is currency referenced by transaction] [the specified ds]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsCurrencyReferencedByTransaction(IUnitOfWork ds, string code)
        {
            // Transactions are matched on the currency code rather than the id, so a renamed code
            // no longer matches older transactions.
            return ds.GetTable<BusinessEvent>(false).Any(f => f.ForeignCurrencyCode == code);
        }

        /// <summary>
        /// Gets the currency by code.
        /// </summary>
        /// <param name="uow">The uow.</param>
        /// <param name="code">The code.</param>
        /// <returns></returns>
        public ISAPICurrency GetCurrencyByCode(IUnitOfWork uow, string code)
        {
            // SingleOrDefault returns null when no currency has the code and throws if more than
            // one does.
            return uow.GetTable<Currency>(false).SingleOrDefault(s => s.Code == code);
        }

        /// <summary>
        /// Returns whether or not the currency list is empty.
        /// </summary>
        /// <param name="ds">The ds.</param>
        /// <returns></returns>
        public bool IsCurrencyListEmpty(IUnitOfWork ds)
        {
            // True only when the currency table has no rows at all.
            return !ds.GetTable<Currency>(false).Any();
        }

        /// <summary>
        /// Gets a new Currency
        /// </summary>
        /// <returns>Gets a new Currency</returns>
        public override ISAPICurrency GetNewItem()
        {
            // Creation goes through the currency factory so new items are built the same way as
            // elsewhere.
            return ((ICurrencyFactory) GetFactory()).GetNewItem();
        }
    }
}
