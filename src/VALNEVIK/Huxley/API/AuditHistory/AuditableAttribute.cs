using System;

namespace VALNEVIK.Huxley.API.AuditHistory
{
    /// <summary>
    /// Marks a property whose changes are written to the audit history.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public sealed class AuditableAttribute : Attribute
    {
    }
}
