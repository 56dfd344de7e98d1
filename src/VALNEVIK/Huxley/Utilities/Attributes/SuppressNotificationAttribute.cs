using System;

namespace VALNEVIK.Huxley.Utilities.Attributes
{
    /// <summary>
    /// On a property of a domain object: a change of it marks the property dirty but raises no
    /// object-property-changed notification.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class SuppressNotificationAttribute : Attribute
    {
    }
}
