/*
 * Declares a referral source manager that adds a check for whether a description already exists.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IReferralSourceManager : IBusinessObjectManager<ISAPIReferralSource>
    {
        bool DescriptionExists(string description);
    }
}
