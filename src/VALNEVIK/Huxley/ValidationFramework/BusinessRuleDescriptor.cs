using System;
using VALNEVIK.Huxley.API.Core.Validation;
using VALNEVIK.Huxley.API.Services.EventTemplates;

namespace VALNEVIK.Huxley.ValidationFramework
{
    /// <summary>
    /// Describes a business rule of an entity type to callers that show or list the rules.
    /// </summary>
    public class BusinessRuleDescriptor : IBusinessRuleDescriptor
    {
        public BusinessRuleDescriptor(Type entityType, IBusinessRule rule)
        {
            EntityType = entityType;
            PropertyName = rule.PropertyName;
            Description = rule.Description;
            Severity = rule.Severity;
        }

        public Type EntityType { get; private set; }

        public string PropertyName { get; private set; }

        public string Description { get; private set; }

        public Severity Severity { get; private set; }
    }
}
