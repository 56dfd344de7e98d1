/*
 * Describes a rule's entity type, property, description and severity, with no means to run it.
 */
using System;
using VALNEVIK.Huxley.API.Core.Validation;

namespace VALNEVIK.Huxley.API.Services.EventTemplates
{
    public interface IBusinessRuleDescriptor
    {
        Type EntityType { get; }

        string PropertyName { get; }

        string Description { get; }

        Severity Severity { get; }
    }
}
