using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Core.Validation;

namespace VALNEVIK.Huxley.API
{
    /// <summary>
    /// Raised when an object fails validation with errors; carries the results.
    /// </summary>
    [Serializable]
    public class HuxleyValidationException : HuxleyException
    {
        public HuxleyValidationException(IEnumerable<IValidationResult> validationResults)
            : base(ExceptionCodes.DataValidationFailed)
        {
            ValidationResults = (validationResults ?? Enumerable.Empty<IValidationResult>()).ToList();
        }

        public IList<IValidationResult> ValidationResults { get; }
    }
}
