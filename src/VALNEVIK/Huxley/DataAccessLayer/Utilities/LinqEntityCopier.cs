using System;
using System.Collections.Concurrent;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace VALNEVIK.Huxley.DataAccessLayer.Utilities
{
    /// <summary>
    /// Copies the value-typed (and string) properties of one entity onto another; references to
    /// other entities and collections are not copied.
    /// </summary>
    public static class LinqEntityCopier
    {
        private static readonly ConcurrentDictionary<Type, PropertyInfo[]> ValueProperties = new ConcurrentDictionary<Type, PropertyInfo[]>();

        /// <summary>
        /// Sets each readable value-typed or string property of the source on the target's writable
        /// property of the same name and type. With copyPrimaryKey false the key ([Key]) is left as
        /// the target has it, so the copy stays a new entity.
        /// </summary>
        public static void CopyValueTypes(object target, object source, bool copyPrimaryKey = true)
        {
            if (target == null) throw new ArgumentNullException("target");
            if (source == null) throw new ArgumentNullException("source");

            var targetType = target.GetType();
            foreach (var sourceProperty in GetValueProperties(source.GetType()))
            {
                if (!copyPrimaryKey && sourceProperty.IsDefined(typeof(KeyAttribute), true))
                    continue;

                var targetProperty = GetValueProperties(targetType).FirstOrDefault(p => p.Name == sourceProperty.Name && p.PropertyType == sourceProperty.PropertyType);
                var setter = targetProperty?.GetSetMethod(true);
                if (setter == null)
                    continue;

                object value;
                try
                {
                    value = sourceProperty.GetValue(source);
                }
                catch (TargetInvocationException e) when (e.InnerException is NotImplementedException)
                {
                    // A member the entity leaves unimplemented holds no value to copy.
                    continue;
                }

                setter.Invoke(target, new[] { value });
            }
        }

        private static PropertyInfo[] GetValueProperties(Type type)
        {
            return ValueProperties.GetOrAdd(type, t => t
                .GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                // An explicit interface implementation (its name holds the interface's) only
                // stands for another property and may refuse to be read, so it is not copied.
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && !p.Name.Contains('.')
                            && (p.PropertyType.IsValueType || p.PropertyType == typeof(string)))
                .GroupBy(p => p.Name)
                .Select(g => g.First())
                .ToArray());
        }
    }
}
