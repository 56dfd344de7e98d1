/*
 * Holds sign-in credentials at two levels, the user's own account and the company file's account,
 * together with the ids involved and the service and identity provider addresses the host uses.
 */
using System;

namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// The sign-in state of the host for online company files.
    /// </summary>
    public interface ICloudContext
    {
        string MyUsername { get; set; }
        string MyPassword { get; set; }
        Guid? MyUserId { get; set; }
        string LoggedInMyUsername { get; set; }
        Guid? CompanyFileId { get; set; }
        string CompanyFileUsername { get; set; }
        string CompanyFilePassword { get; set; }
        Guid[] MissingCompanyFiles { get; set; }
        Guid[] UnavailableCompanyFiles { get; set; }
        string ServicesUrl { get; set; }
        string IdentityProviderUrl { get; set; }

        /// <summary>
        /// Signs the host out of its online session.
        /// </summary>
        void CloudSignOut();
    }
}
