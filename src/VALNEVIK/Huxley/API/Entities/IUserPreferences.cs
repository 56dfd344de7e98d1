/*
 * Per-user preferences, each held as an enum choice: time billing units, rounding of
 * timer-calculated time, packing slip printing, and automatic actions for new sales and purchases.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IUserPreferences : IBusinessObject
    {
        PreferencesTimeBillingUnitAction UseTimeBillingAction { get; set; }
        PreferencesRoundTimerCalculatedTimeAction RoundTimerCalculatedTimeAction { get; set; }
        /// <summary>
        /// This shares its enum type with AutoOnNewPurchaseAction, so both offer the same set of
        /// choices.
        /// </summary>
        PreferencesAutomaticallyAction AutoOnNewSaleAction { get; set; }
        PreferencesPrintPackingSlipsAction PrintPackingSlipsAction { get; set; }
        PreferencesAutomaticallyAction AutoOnNewPurchaseAction { get; set; }
    }
}
