/*
 * A dated business event with a description, memo, category and optional foreign currency details.
 * Its named values are exposed two ways: as a plain dictionary in Properties, and as a tracking
 * dictionary with the same key and value types in PropertiesTrackingDictionary.
 */
using System;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.API.Core
{
    public interface IOccurredEvent
    {
        DateTime DateOccurred { get; set; }
        string Description { get; set; }
        string Memo { get; set; }
        int? CategoryId { get; set; }
        int? ForeignCurrencyId { get; set; }
        string ForeignCurrencyCode { get; set; }
        int? SourceTemplateId { get; set; }
        decimal? CurrencyExchangeRate { get; set; }
        Guid? LifecycleUID { get; set; }
        IDictionary<string, PropertyObject> Properties { get; }
        IEntityTrackingDictionary<string, PropertyObject> PropertiesTrackingDictionary { get; }
        string EventId { get; set; }
    }
}
