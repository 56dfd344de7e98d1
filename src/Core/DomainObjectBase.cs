/*
 * Compares domain objects by exact runtime type plus subclass-defined equality, and records which
 * properties have changed. OnPropertyChangedEvent turns each incoming property name into a mapped
 * name, using a per-instance cache filled from MapPropertyTo and MapPropertyFrom attributes. It
 * adds the mapped name to the dirty set and raises ObjectPropertyChanged with that name. The lock
 * and the event subscribers are not serialized, so after deserialization the lock is recreated and
 * the handler is subscribed again.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Core
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;

    using VALNEVIK.Huxley.API;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.BusinessLayer.API.Core;
    using VALNEVIK.Huxley.BusinessLayer.Utilities;
    using VALNEVIK.Huxley.DataAccessLayer.Utilities;
    using VALNEVIK.Huxley.Utilities;
    using VALNEVIK.Huxley.Utilities.Attributes;

    [Serializable]
    public abstract partial class DomainObjectBase : IDomainObject
    {
        #region Overrides, defined by subclasses

        protected abstract bool ObjectEquals(DomainObjectBase other);

        protected abstract int HashCode();

        #endregion

        #region IEquatable<IDomainObject> implementation

        public bool Equals(IDomainObject other)
        {
            if (other == null)
            {
                return false;
            }

            // Reference equality
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Type equality
            if (this.GetType() != other.GetType())
            {
                // An instance of a subclass never equals an instance of its base, even when
                // ObjectEquals would agree; matching types are why the cast below cannot fail.
                return false;
            }

            return this.ObjectEquals((DomainObjectBase)other);
        }

        public override bool Equals(object obj)
        {
            // Any argument that is not an IDomainObject becomes null here and so compares unequal.
            return this.Equals(obj as IDomainObject);
        }

        public override int GetHashCode()
        {
            // Subclasses must return equal HashCode values for objects that their ObjectEquals
            // treats as equal, or hashed collections will miss matches.
            return this.HashCode();
        }

        #endregion

        [field: NonSerialized]
        public virtual event PropertyChangedEventHandler ObjectPropertyChanged;

        [NonSerialized]
        private object _lock = new object();

        /// <summary>
        /// Caches the name raised by PropertyChanged against the name recorded as dirty, and
        /// GetMappedPropertyName fills it on first use of each name.
        /// </summary>
        private readonly Dictionary<string, string> _mappedPropertyNames = new Dictionary<string, string>();

        /// <summary>
        /// Holds mapped names, not raw event names, so IsPropertyDirty must be asked with the
        /// mapped name.
        /// </summary>
        protected HashSet<string> DirtyPropertyNames = new HashSet<string>();

        protected void CopyEntity(object source)
        {
            LinqEntityCopier.CopyValueTypes(this, source);

            // Copy dirty fields from the source object
            var sourceBaseObject = source as DomainObjectBase;
            if (sourceBaseObject != null)
            {
                // A new set is built so the two objects do not share dirty state; a source that is
                // not a DomainObjectBase leaves this object's dirty set unchanged.
                this.DirtyPropertyNames = new HashSet<string>(sourceBaseObject.DirtyPropertyNames);
            }
        }

        protected void CopyInterface<T>(object source) where T : IDomainObject
        {
            InterfaceCopier.CopyReferenceAndValueType<T>(this, source);
        }

        protected void SendObjectPropertyChanged(string propertyName)
        {
            // Raises the name as given, without mapping it or marking it dirty.
            if (this.ObjectPropertyChanged != null)
            {
                this.ObjectPropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Handle the event from the entity's object data source when the
        /// object has changed.
        /// </summary>
        /// <param name="sender">
        /// The entity from which the change originated.
        /// </param>
        /// <param name="args">
        /// Event arguments.
        /// </param>
        protected void OnPropertyChangedEvent(object sender, PropertyChangedEventArgs args)
        {
            string propertyName = this.GetMappedPropertyName(args.PropertyName);
            // The name is marked dirty before the listener and suppression checks, so a change
            // counts as dirty even when no event is raised.
            this.DirtyPropertyNames.Add(propertyName);

            if (this.ObjectPropertyChanged == null)
            {
                return;
            }

            // Suppression is decided on the original event name, while the raised event carries
            // the mapped one.
            if (this.SuppressNotification(args.PropertyName))
            {
                return;
            }

            this.ObjectPropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        [OnDeserialized]
        protected void OnDeserializedBaseObject(StreamingContext context)
        {
            // _lock object not serialized (non-serialized attribute)
            this._lock = new object();

            // Subscribes OnPropertyChangedEvent to this object's own PropertyChanged, so dirty
            // tracking works on a deserialized instance.
            if (this is INotifyPropertyChanged notifyObject)
            {
	            notifyObject.PropertyChanged += this.OnPropertyChangedEvent;
            }
        }

        /// <summary>
        /// Gets the mapped property name.
        /// </summary>
        /// <param name="name">The name of the property on the interface object.</param>
        /// <returns>The name of the field on the entity object.</returns>
        private string GetMappedPropertyName(string name)
        {
            // The nested locks in GetPropertyMapping and AddPropertyMapping re-enter this same
            // monitor, which C# allows on one thread.
            lock (this._lock)
            {
                string mappedName = this.GetPropertyMapping(name);
                if (!string.IsNullOrEmpty(mappedName))
                {
                    return mappedName;
                }

                // Attempt to map to the matching entity
                mappedName = this.GetMappedNameFromAttribute(name);
                // A name with no attribute match maps to itself, so Amount stays Amount, and that
                // result is cached like any other.
                if (mappedName == null)
                {
                    // Fall back to a mapping to the entity with the same name
                    mappedName = name;
                }

                this.AddPropertyMapping(name, mappedName);
                return mappedName;
            }
        }

        protected string GetPropertyMapping(string name)
        {
            string result;
            lock (this._lock)
            {
                this._mappedPropertyNames.TryGetValue(name, out result);
            }

            return result;
        }

        private string GetMappedNameFromAttribute(string name)
        {
            // NOTE: Map property takes priority
            return this.GetMapPropertyToAttribute(name) ?? this.GetMapPropertyFromAttribute(name);
        }

        private string GetMapPropertyToAttribute(string name)
        {
            var objType = this.GetType();
            var prop = objType.GetProperty(name);

            // GetProperty finds public properties only; any other name throws here, so
            // GetMapPropertyFromAttribute is never reached for it.
            if (prop == null)
            {
                throw new HuxleyApplicationException(ExceptionCodes.Generic, "Property doesn't exist.", name);
            }

#pragma warning disable AZDX0002 // Type attributes should be queried using a generic method
            var mapProp = (MapPropertyToAttribute)prop.GetCustomAttributes(typeof(MapPropertyToAttribute), false).FirstOrDefault();
#pragma warning restore AZDX0002 // Type attributes should be queried using a generic method
            if (mapProp != null)
            {
                return mapProp.PropertyName;
            }

            return null;
        }

        private string GetMapPropertyFromAttribute(string name)
        {
            // Returns the short name of the first property whose MapPropertyFrom attribute names
            // the requested property, or null when none does.
            return this.GetType().GetAllProperties().Where(
                                      pi =>
                                          {
                                              var mapProps = pi.GetAttributes<MapPropertyFromAttribute>(false);
                                              return mapProps.Any(a => a.PropertyName == name);
                                          })
                       .Select(pi => GetPropertyShortName(pi.Name))
                       .FirstOrDefault();
        }

        private static string GetPropertyShortName(string propertyName)
        {
            int splitIndex = propertyName.LastIndexOf(".", StringComparison.Ordinal);
            // Strips any qualifying prefix: for A.B.Total, LastIndexOf gives 3 and Remove(0, 4)
            // leaves Total. A name with no dot, or with a dot only at index 0, comes back
            // unchanged.
            if (splitIndex <= 0)
            {
                return propertyName;
            }

            return propertyName.Remove(0, splitIndex + 1);
        }

        protected void AddPropertyMapping(string fromName, string toName)
        {
            lock (this._lock)
            {
                this._mappedPropertyNames[fromName] = toName;
            }
        }

        public bool IsPropertyDirty(string propertyName)
        {
            return this.DirtyPropertyNames.Contains(propertyName);
        }

        public bool IsDirty() => this.DirtyPropertyNames.Any();

        internal void ClearIsDirty() => this.DirtyPropertyNames.Clear();
    }
}
