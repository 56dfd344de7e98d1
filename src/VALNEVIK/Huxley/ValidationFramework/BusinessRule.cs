using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Core.Validation;
using VALNEVIK.Huxley.API.Services.EventTemplates;

namespace VALNEVIK.Huxley.ValidationFramework
{
    /// <summary>
    /// A rule on one property of a business object: a test, and the severity and description of
    /// the finding it gives when the test fails.
    /// </summary>
    public class BusinessRule : IBusinessRule
    {
        private readonly BusinessRuleDelegate _test;

        public BusinessRule(BusinessRuleDelegate test, Severity severity, string propertyName, string description, RuleType ruleType)
        {
            _test = test;
            Severity = severity;
            PropertyName = propertyName;
            Description = description;
            RuleType = ruleType;
            Parameters = new Dictionary<string, string>();
        }

        public Severity Severity { get; private set; }

        public string PropertyName { get; private set; }

        public string Description { get; private set; }

        public RuleType RuleType { get; private set; }

        /// <summary>
        /// Named arguments of the test, e.g. the account type a link must have.
        /// </summary>
        public IDictionary<string, string> Parameters { get; private set; }

        /// <summary>
        /// Runs the test; gives one result when it fails and none when it passes.
        /// </summary>
        public IEnumerable<IValidationResult> ValidateRule(object businessObject, ICompanyFile companyFile, IDataSession dataSession)
        {
            var result = new ValidationResult(Severity, PropertyName, Description);
            var args = new BusinessRuleArgs(this, companyFile, dataSession, result);
            if (_test(businessObject, args))
            {
                return new IValidationResult[0];
            }

            return new IValidationResult[] { result };
        }
    }
}
