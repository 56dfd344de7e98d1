/*
 * Combines the default account settings manager with IValidator and adds a way to initialize
 * default accounts from a sequence.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.Core
{
    using System.Collections.Generic;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Services.Core;

    public interface IBLDefaultAccountSettingsManager : IDefaultAccountSettingsManager, IValidator
    {
        void InitializeDefaultAccounts(IEnumerable<IDefaultAccountSetting> defaultAccounts);
    }
}
