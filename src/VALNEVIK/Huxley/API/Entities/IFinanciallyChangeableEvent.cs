/*
 * An event contract with settable editable and deletable flags and a read-only first-loaded
 * occurrence date.
 */
using System;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IFinanciallyChangeableEvent
    {
        bool IsFinanciallyEditable { get; set; }
        bool IsFinanciallyDeletable { get; set; }
        DateTime FirstLoadedDateOccurred { get; }
    }
}
