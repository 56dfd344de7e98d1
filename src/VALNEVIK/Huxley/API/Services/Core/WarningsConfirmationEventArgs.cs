using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Core.Validation;

namespace VALNEVIK.Huxley.API.Services.Core
{
    /// <summary>
    /// Hands the warnings of a save to the caller, who sets Proceed to save anyway.
    /// </summary>
    public class WarningsConfirmationEventArgs : EventArgs
    {
        public WarningsConfirmationEventArgs(IEnumerable<IValidationResult> results)
        {
            Results = (results ?? Enumerable.Empty<IValidationResult>()).ToList();
        }

        public IList<IValidationResult> Results { get; }

        public bool Proceed { get; set; }
    }
}
