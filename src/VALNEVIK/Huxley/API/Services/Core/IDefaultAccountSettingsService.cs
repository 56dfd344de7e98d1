using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Services.Core
{
    /// <summary>
    /// The service that gives the linked (default) accounts of a company file.
    /// </summary>
    public interface IDefaultAccountSettingsService
    {
        IEnumerable<IDefaultAccountSetting> GetDefaultAccounts();
        IDefaultAccountSetting GetDefaultAccount(DefaultAccountSettingType defaultAccountSettingType);
        void UpdateDefaultAccounts(IEnumerable<IDefaultAccountSetting> defaultAccounts);
    }
}
