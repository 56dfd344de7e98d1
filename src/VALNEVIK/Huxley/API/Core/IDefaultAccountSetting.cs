namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// One linked (default) account of the company: the account used for a purpose such as
    /// undeposited funds or freight.
    /// </summary>
    public interface IDefaultAccountSetting
    {
        DefaultAccountSettingType SettingType { get; set; }

        /// <summary>Null when no account is linked.</summary>
        int? AccountId { get; set; }
    }
}
