/*
 * Extends the generic activity slip manager with lookups by slip number, by card id and by
 * activity id.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities.TimeBilling;
using VALNEVIK.Huxley.Services.API.TimeBilling;

namespace VALNEVIK.Huxley.BusinessLayer.API.Managers
{
    public interface IActivitySlipManager : IBusinessObjectManager<ISAPIActivitySlip>
    {
        ISAPIActivitySlip GetActivitySlipByNumber(string activitySlipNumber);
        /// <summary>
        /// The id-based lookups return sequences of the IActivitySlip entity type, while the number
        /// lookup returns a single ISAPIActivitySlip.
        /// </summary>
        IEnumerable<IActivitySlip> GetActivitySlipByCardId(int cardId);
        IEnumerable<IActivitySlip> GetActivitySlipsByActivityId(int activityId);
    }
}
