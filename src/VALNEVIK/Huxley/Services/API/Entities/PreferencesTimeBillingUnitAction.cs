namespace VALNEVIK.Huxley.Services.API.Entities
{
    /// <summary>
    /// Values are the numbers stored in UserPreferences.UseTimeBillingAction; the code names none of them.
    /// </summary>
    public enum PreferencesTimeBillingUnitAction
    {
    }
}
