/*
 * Declares reads and writes of default account settings, each selected by a
 * DefaultAccountSettingType. Unlike the other repositories here it does not extend IRepository.
 * Every member takes an IUnitOfWork, so lookups and updates run within the caller's unit of work.
 * IsDefaultAccount answers by account id alone.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using System.Collections.Generic;

    public interface IDefaultAccountSettingsRepository
    {
        IEnumerable<IDefaultAccountSetting> GetDefaultAccounts(IUnitOfWork uow);

        IDefaultAccountSetting GetDefaultAccount(IUnitOfWork uow, DefaultAccountSettingType defaultAccountSettingType);

        IAccount GetAccount(IUnitOfWork uow, int accountSettingAccountId);

        void UpdateItem(IUnitOfWork uow, IDefaultAccountSetting defaultAccount);

        void UpdateOrInsertItem(IUnitOfWork uow, IDefaultAccountSetting defaultAccount);

        bool HasChanged(IUnitOfWork uow, IDefaultAccountSetting defaultAccount);

        bool IsDefaultAccount(IUnitOfWork uow, int accountId);
    }
}
