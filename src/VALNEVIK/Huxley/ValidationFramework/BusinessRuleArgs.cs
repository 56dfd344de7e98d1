using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Services.EventTemplates;

namespace VALNEVIK.Huxley.ValidationFramework
{
    /// <summary>
    /// What a rule's test is handed: the rule, the company file and data session to look things up
    /// in, and the result it fills in when the object breaks the rule.
    /// </summary>
    public class BusinessRuleArgs
    {
        public BusinessRuleArgs(IBusinessRule rule, ICompanyFile companyFile, IDataSession dataSession, ValidationResult result)
        {
            Rule = rule;
            CompanyFile = companyFile;
            DataSession = dataSession;
            Result = result;
        }

        public IBusinessRule Rule { get; private set; }

        public ICompanyFile CompanyFile { get; private set; }

        public IDataSession DataSession { get; private set; }

        public ValidationResult Result { get; private set; }
    }
}
