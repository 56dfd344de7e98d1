/*
 * Referral source that adds a settable description to the ISAPI referral source.
 */
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IReferralSource : ISAPIReferralSource
    {
        string Description { get; set; }
    }
}
