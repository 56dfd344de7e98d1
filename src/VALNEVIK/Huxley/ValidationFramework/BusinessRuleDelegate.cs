namespace VALNEVIK.Huxley.ValidationFramework
{
    /// <summary>
    /// The test of a business rule: returns false when the object breaks the rule, after setting
    /// e.Result.Code to say why.
    /// </summary>
    public delegate bool BusinessRuleDelegate(object businessObject, BusinessRuleArgs e);
}
