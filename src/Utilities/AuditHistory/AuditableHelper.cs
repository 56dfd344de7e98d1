/*
 * Compares two instances of T one property at a time and returns a change record for each public
 * property marked with AuditableAttribute whose value differs. Values are compared by their
 * ToString output, so two values that format alike count as unchanged.
 * GetAuditHistoryOperationType then classifies the resulting list as an Insert or an Update.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using VALNEVIK.Huxley.API.AuditHistory;
using VALNEVIK.Huxley.BusinessLayer.API.AuditHistory;

namespace VALNEVIK.Huxley.BusinessLayer.Utilities.AuditHistory
{
    public class AuditableHelper<T> : IAuditableHelper<T>
    {
        public List<IAuditHistoryChange> GetAuditableChanges(T previousCopy, T updatedCopy)
        {
            var changedValues = new List<IAuditHistoryChange>();

            var properties = typeof(T)
                .GetProperties()
                .Where(p => p.GetCustomAttributes(typeof(AuditableAttribute)).Count() != 0);


            foreach (var property in properties)
            {
                string prevVal = null;
                string newVal = null;

                if (previousCopy != null)
                {
                    // Either copy may be null, for example when there is no previous version. That
                    // side then stays null and is compared as empty.
                    prevVal = previousCopy.GetType().GetProperty(property.Name).GetValue(previousCopy)?.ToString();
                }

                if (updatedCopy != null)
                {
                    newVal = updatedCopy.GetType().GetProperty(property.Name).GetValue(updatedCopy)?.ToString();
                }

                // Strip empty changes e.g Empty string => null
                if (AreBothPropertiesNullOrEmpty(prevVal, newVal))
                {
                    continue;
                }

                // This is an ordinal string comparison. For example, "5" to "6" is recorded, and
                // "" to "x" is recorded with OldValue "". Null to "" was already skipped above.
                if (prevVal != newVal)
                {
                    var change = new AuditHistoryChange()
                    {

                        ResourceType = $"{typeof(T).Name}_{property.Name}", // used for localisation of attributes names
                        OldValue = prevVal,
                        NewValue = newVal

                    };

                    changedValues.Add(change);
                }

            }

            return changedValues;
        }

        public AuditHistoryOperationType GetAuditHistoryOperationType(List<IAuditHistoryChange> changedValues)
        {
            // The result is Update if any change had a non-empty old value. If every change
            // started from null or "" it is Insert, and an empty list also gives Insert.
            return changedValues.Any(ah => !string.IsNullOrEmpty(ah.OldValue)) ? AuditHistoryOperationType.Update : AuditHistoryOperationType.Insert;
        }

        private bool AreBothPropertiesNullOrEmpty(string prevValue, string newValue)
        {
            return string.IsNullOrEmpty(prevValue) && string.IsNullOrEmpty(newValue);
        }
    }
}
