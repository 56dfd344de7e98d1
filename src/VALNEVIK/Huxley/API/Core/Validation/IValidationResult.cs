namespace VALNEVIK.Huxley.API.Core.Validation
{
    /// <summary>
    /// One finding of a validation: how serious it is and which rule raised it.
    /// </summary>
    public interface IValidationResult
    {
        Severity Severity { get; }

        ValidationCodes Code { get; }
    }
}
