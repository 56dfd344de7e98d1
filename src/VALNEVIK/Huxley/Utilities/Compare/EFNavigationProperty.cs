using System.Reflection;

namespace VALNEVIK.Huxley.Utilities.Compare
{
    /// <summary>
    /// A navigation property found by <see cref="EFGraphWalker"/>.
    /// </summary>
    public class EFNavigationProperty
    {
        private readonly FieldInfo _backingField;

        public EFNavigationProperty(PropertyInfo property, FieldInfo backingField, bool isCollection)
        {
            Property = property;
            _backingField = backingField;
            IsCollectionNavigationProperty = isCollection;
        }

        public PropertyInfo Property { get; }

        public string Name => Property.Name;

        public bool IsCollectionNavigationProperty { get; }

        /// <summary>
        /// The navigation's current value. It is read from the backing field when there is one,
        /// because the entities' getters lazy-load, and walking a graph must not load it.
        /// </summary>
        public object GetValue(object entity)
        {
            return _backingField != null ? _backingField.GetValue(entity) : Property.GetValue(entity);
        }
    }
}
