namespace VALNEVIK.Huxley.Services.API.Entities
{
    /// <summary>
    /// Values are the numbers stored in UserPreferences.AutoOnNewSaleAction and
    /// AutoOnNewPurchaseAction; the code names none of them.
    /// </summary>
    public enum PreferencesAutomaticallyAction
    {
    }
}
