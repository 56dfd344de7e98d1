using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core.Validation;

namespace VALNEVIK.Huxley.ValidationFramework
{
    /// <summary>
    /// One finding of a business rule. A code of 0 means the rule set none.
    /// </summary>
    public class ValidationResult : IValidationResult
    {
        public ValidationResult(Severity severity, string propertyName, string message)
        {
            Severity = severity;
            PropertyName = propertyName;
            Message = message;
        }

        public Severity Severity { get; set; }

        public ValidationCodes Code { get; set; }

        public string PropertyName { get; set; }

        public string Message { get; set; }
    }
}
