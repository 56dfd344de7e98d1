namespace VALNEVIK.Huxley.Services.API.Entities
{
    /// <summary>
    /// Values are the numbers stored in UserPreferences.RoundTimerCalculatedTimeAction; the code names none of them.
    /// </summary>
    public enum PreferencesRoundTimerCalculatedTimeAction
    {
    }
}
