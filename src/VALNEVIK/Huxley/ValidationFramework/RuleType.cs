namespace VALNEVIK.Huxley.ValidationFramework
{
    /// <summary>
    /// When a business rule applies.
    /// </summary>
    public enum RuleType
    {
        ValidateOnCreate
    }
}
