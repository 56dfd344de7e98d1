using System.Collections.Generic;
using VALNEVIK.Huxley.API.Services.Core;

namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// Reads and updates the linked (default) accounts of a company file.
    /// </summary>
    public interface IDefaultAccountSettingsManager
    {
        IEnumerable<IDefaultAccountSetting> GetDefaultAccounts();
        IDefaultAccountSetting GetDefaultAccount(DefaultAccountSettingType defaultAccountSettingType);
        void UpdateDefaultAccounts(IEnumerable<IDefaultAccountSetting> defaultAccounts);

        /// <summary>
        /// Validates and saves the settings; warnings are handed to <paramref name="warningCallback"/>,
        /// which decides whether the save goes ahead.
        /// </summary>
        void UpdateDefaultAccounts(IEnumerable<IDefaultAccountSetting> defaultAccounts, WarningsConfirmationDelegate warningCallback);
    }
}
