/*
 * A preferences contract made of settable enum choices for ageing, credit limits, categories,
 * timesheets and duplicate warnings, plus an email profile.
 */
using System;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IIntCompanyPreferences
    {
        /// <summary>
        /// Its type is the empty ICompanySendEmailProfile contract, so no members are visible
        /// through it.
        /// </summary>
        ICompanySendEmailProfile DefaultSendEmailProfile { get; set; }
        PreferencesIdentifyMonthlyAgeingPeriodsBy IdentifyAgeByMonthNumber { get; set; }
        PreferencesIfCreditLimitExceededOnSaleAction LimitCreditType { get; set; }
        PreferencesUseCategoryTrackingAction RequireCategory { get; set; }
        PreferencesUseTimesheetsAction UseTimesheetsAction { get; set; }
        PreferencesWarnForDuplicateOnPurchasesAction DuplicatePurchaseWarningType { get; set; }
        PreferencesWarnForDuplicateOnSaleAction DuplicateSaleWarningType { get; set; }
        /// <summary>
        /// This is a System.DayOfWeek, so its values run from Sunday (0) to Saturday (6).
        /// </summary>
        DayOfWeek UseTimesheetsWeekStarts { get; set; }
    }
}
