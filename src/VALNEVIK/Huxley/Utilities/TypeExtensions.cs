using System;
using System.Collections.Generic;
using System.Reflection;

namespace VALNEVIK.Huxley.Utilities
{
    public static class TypeExtensions
    {
        /// <summary>
        /// Every instance property of the type and its base types, public or not; a property that a
        /// derived type redeclares is listed once, from the most derived type.
        /// </summary>
        public static IEnumerable<PropertyInfo> GetAllProperties(this Type type)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            var names = new HashSet<string>();
            var properties = new List<PropertyInfo>();

            for (var current = type; current != null; current = current.BaseType)
            {
                foreach (var property in current.GetProperties(flags))
                {
                    if (names.Add(property.Name))
                        properties.Add(property);
                }
            }
            return properties;
        }
    }
}
