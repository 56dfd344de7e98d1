/*
 * Builds account aggregates and blank account bank-detail value objects, and relies on the shared
 * generic factory for new and duplicated accounts. A static constructor registers
 * interface-to-class mappings in the type table that all factories share.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    /// <summary>Factory for creating accounts and account banking details.</summary>
    internal class AccountFactory : AggregateFactory<ISAPIAccount, Account>, IAccountFactory
    {
        public AccountFactory(IProductProfile profile) : base(profile)
        {
        }

        static AccountFactory()
        {
            // Registration is first-wins across every factory, so if another factory has already
            // mapped one of these interfaces, that call is skipped.
            RegisterType(typeof(IAccount), typeof(Account));
            RegisterType(typeof(IBankingDetails), typeof(BankingDetailsVO));
            RegisterType(typeof(IAccountBankDetail), typeof(AccountBankDetailVO));
        }

        /// <summary>
        /// Gets a new account bank detail.
        /// </summary>
        public IAccountBankDetail GetNewAccountBankDetail()
        {
            // BankDetails is filled in so callers get a detail whose banking object is not null.
            return new AccountBankDetailVO {  BankDetails = new BankingDetailsVO() };
        }
    }
}
