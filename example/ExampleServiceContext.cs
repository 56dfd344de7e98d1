/*
 * Holds the settings a company file reads from its host. The mode is always two-tier, and
 * GetCacheKey joins the mode, the version and the company file id into one key. The online
 * identity fields stay empty unless a caller sets them.
 */
using System;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.Example
{
    /// <summary>
    /// Stands in for the host's service context: a desktop program that opens company files on
    /// this computer in its own process (two-tier), signed in to no online account.
    /// </summary>
    public class ExampleServiceContext : IServiceContext
    {
        public ExampleServiceContext(string huxleyVersion)
        {
            HuxleyVersion = huxleyVersion;
        }

        public TierMode Mode
        {
            get { return TierMode.TwoTier; }
        }

        public string HuxleyVersion { get; set; }

        public string ApplicationLicenceXml { get; set; }

        public string GetCacheKey()
        {
            // The id is a nullable Guid, and a null value formats as empty. For example, version
            // "1.0" with no file id gives "TwoTier|1.0|".
            return string.Format("{0}|{1}|{2}", Mode, HuxleyVersion, CompanyFileId);
        }

        #region ICloudContext Members

        public string MyUsername { get; set; }
        public string MyPassword { get; set; }
        public Guid? MyUserId { get; set; }
        public string LoggedInMyUsername { get; set; }
        public Guid? CompanyFileId { get; set; }
        public string CompanyFileUsername { get; set; }
        public string CompanyFilePassword { get; set; }
        public Guid[] MissingCompanyFiles { get; set; }
        public Guid[] UnavailableCompanyFiles { get; set; }
        public string ServicesUrl { get; set; }
        public string IdentityProviderUrl { get; set; }

        /// <summary>
        /// Only the four online identity fields are cleared. The company file id and credentials,
        /// the file lists and both URLs keep their values.
        /// </summary>
        public void CloudSignOut()
        {
            MyUsername = null;
            MyPassword = null;
            MyUserId = null;
            LoggedInMyUsername = null;
        }

        #endregion
    }
}
