/*
 * Contract of one validation rule for a named property, with a severity and string parameters;
 * ValidateRule checks an object against a company file and data session.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Core.Validation;

namespace VALNEVIK.Huxley.API.Services.EventTemplates
{
    public interface IBusinessRule
    {
        string PropertyName { get; }

        string Description { get; }

        Severity Severity { get; }

        IDictionary<string, string> Parameters { get; }

        IEnumerable<IValidationResult> ValidateRule(object businessObject, ICompanyFile companyFile, IDataSession dataSession);
    }
}
