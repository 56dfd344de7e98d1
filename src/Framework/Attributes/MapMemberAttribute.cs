using System;

namespace VALNEVIK.Huxley.BusinessLayer.Framework.Attributes
{
    /// <summary>
    /// Marks a property that is copied to and from the member of the data row named
    /// <see cref="Name"/> (the property's own name when Name is empty).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class MapMemberAttribute : Attribute
    {
        public MapMemberAttribute()
        {
        }

        public MapMemberAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
