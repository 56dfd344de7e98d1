namespace VALNEVIK.Huxley.Services.API.Entities
{
    /// <summary>
    /// Values are the numbers stored in UserPreferences.PrintPackingSlipsAction; the code names none of them.
    /// </summary>
    public enum PreferencesPrintPackingSlipsAction
    {
    }
}
