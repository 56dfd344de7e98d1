using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.Utilities.Compare
{
    /// <summary>
    /// Finds the navigation properties of an entity type: the properties whose type is an entity
    /// (<see cref="IEntityServices"/>) or a collection of entities. The result is cached per type.
    /// </summary>
    public static class EFGraphWalker
    {
        private const BindingFlags InstanceMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// GetOrAdd may run FindNavigationProperties twice for one type under contention; only one
        /// result is kept.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, IReadOnlyList<EFNavigationProperty>> NavigationProperties =
            new ConcurrentDictionary<Type, IReadOnlyList<EFNavigationProperty>>();

        public static IReadOnlyList<EFNavigationProperty> GetNavigationProperties(Type entityType)
        {
            if (entityType == null) throw new ArgumentNullException(nameof(entityType));

            return NavigationProperties.GetOrAdd(entityType, FindNavigationProperties);
        }

        private static IReadOnlyList<EFNavigationProperty> FindNavigationProperties(Type entityType)
        {
            var result = new List<EFNavigationProperty>();
            var names = new HashSet<string>();

            // Walks from the given type up to object, one declared level at a time.
            for (var type = entityType; type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (var property in type.GetProperties(InstanceMembers | BindingFlags.DeclaredOnly))
                {
                    // Skips indexers, write-only properties and names already seen lower down, so
                    // an override or hiding property is listed once, from the most derived type.
                    if (property.GetIndexParameters().Length > 0 || !property.CanRead || !names.Add(property.Name))
                        continue;

                    if (IsEntityType(property.PropertyType))
                    {
                        // The backing field is searched from the entity type itself, not the
                        // declaring type, and may be null.
                        result.Add(new EFNavigationProperty(property, FindBackingField(entityType, property.Name), false));
                    }
                    else if (GetCollectionElementType(property.PropertyType) is Type elementType && IsEntityType(elementType))
                    {
                        result.Add(new EFNavigationProperty(property, FindBackingField(entityType, property.Name), true));
                    }
                }
            }
            return result;
        }

        private static bool IsEntityType(Type type)
        {
            // Interfaces are excluded, so a property typed as an entity interface is not a
            // navigation; abstract classes still count.
            return typeof(IEntityServices).IsAssignableFrom(type) && !type.IsInterface;
        }

        private static Type GetCollectionElementType(Type type)
        {
            // string implements IEnumerable<char>; it is ruled out early.
            if (type == typeof(string))
                return null;

            // Uses the type itself if it is IEnumerable<T>, otherwise the first such interface
            // found; for List<Order> the element type is Order.
            var enumerable = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>)
                ? type
                : type.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            return enumerable?.GetGenericArguments()[0];
        }

        /// <summary>
        /// The entities keep each navigation in a field named after it with a leading underscore.
        /// </summary>
        private static FieldInfo FindBackingField(Type entityType, string propertyName)
        {
            for (var type = entityType; type != null && type != typeof(object); type = type.BaseType)
            {
                // The name match is case-sensitive: a property Orders needs a field named _Orders.
                var field = type.GetField("_" + propertyName, InstanceMembers | BindingFlags.DeclaredOnly);
                if (field != null)
                    return field;
            }
            return null;
        }
    }
}
