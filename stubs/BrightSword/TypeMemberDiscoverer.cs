// Stand-in for BrightSword.SwissKnife (TypeMemberDiscoverer), a NuGet package that is not served
// here. Only GetAllProperties, which InterfaceCopier uses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace BrightSword.SwissKnife
{
    public static class TypeMemberDiscoverer
    {
        /// <summary>
        /// The properties of <paramref name="type"/>; for an interface also those of the
        /// interfaces it extends (which reflection does not return by itself). A name declared
        /// more than once is returned once, the most derived first.
        /// </summary>
        public static IEnumerable<PropertyInfo> GetAllProperties(Type type, BindingFlags bindingFlags)
        {
            var types = type.IsInterface ? new[] { type }.Concat(type.GetInterfaces()) : new[] { type };
            var seen = new HashSet<string>();
            foreach (var property in types.SelectMany(t => t.GetProperties(bindingFlags)))
            {
                if (property.GetIndexParameters().Length > 0) continue;
                if (seen.Add(property.Name)) yield return property;
            }
        }
    }
}
