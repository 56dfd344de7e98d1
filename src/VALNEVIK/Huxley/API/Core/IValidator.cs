/*
 * Declares validation of a whole object, of one named property or of several, each returning
 * results that carry a severity and a rule code, plus a lookup of the business rule descriptors
 * for a type.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core.Validation;
using VALNEVIK.Huxley.API.Services.EventTemplates;

namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// Checks objects against business rules.
    /// </summary>
    public interface IValidator
    {
        IEnumerable<IValidationResult> Validate(object entity);
        IEnumerable<IValidationResult> Validate(object entity, string propertyName);
        IEnumerable<IValidationResult> Validate(object entity, IEnumerable<string> propertyNames);
        IEnumerable<IBusinessRuleDescriptor> GetValidationRules(Type t);
    }
}
