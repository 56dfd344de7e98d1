using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlClient;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Serializable event property holding a yes/no value. The value is stored in its own ValueBool
    /// column and is tagged by _Type, which the default constructor sets.
    /// </summary>
    [global::System.Serializable]
    public class EventPropertyBool : EventProperty, IDataProperty<bool>
    {
        /// <summary>
        /// Numeric identifier for this property kind. It is static, so it is shared by every
        /// instance.
        /// </summary>
        [NonSerialized]
        public static int EventPropertyBool_TypeId = 4;

        /// <summary>
        /// Default Constructor.
        /// </summary>
        /// <returns>Nothing.</returns>
        public EventPropertyBool()
        {
            // Every constructor chains here, so _Type is set before any other field is assigned.
            _Type = (int)EventPropertyType.PropertyTypeBool;
        }

        /// <summary>
        /// Minimal constructor.
        /// </summary>
        /// <param name="lazyLoader">The lazy loader for this entity.</param>
        /// <param name="loadInvoker">The load invoker, which permits you to invoke lazy loader methods on a different thread.</param>
        /// <returns>Nothing.</returns>
        public EventPropertyBool(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            // Keeps the loader and invoker that Entity Framework Core passes in when it
            // materialises this entity.
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        #region Class Property Declarations

        /// <summary>
        /// Backing field. It starts as false, so assigning false to a new instance raises no change
        /// notification.
        /// </summary>
        private bool _ValueBool;

        /// <summary>
        /// SystemProperty.ValueBool of type Bool.<br/><br/>
        /// </summary>
        [Mapped()]
        [Column("ValueBool")]
        public bool ValueBool
        {
            get { return _ValueBool; }
            set
            {
                if(_ValueBool != value)
                {
                    // Order matters: changing is announced before the field moves and changed
                    // after. Listeners therefore see the old value and then the new one. Equal
                    // values skip all of this.
                    SendPropertyChanging();
                    _ValueBool = value;
                    SendPropertyChanged("ValueBool");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        #endregion

        /// <summary>
        /// Defining Constructor
        /// </summary>
        public EventPropertyBool(string name, bool value)
            : this()
        {
            // Name and Value go through their setters, so building a property this way raises
            // change notifications.
            Name = name;
            Value = value;
        }

        /// <summary>
        /// Copy Constructor.
        /// </summary>
        /// <param name="other">The object to copy the data from.</param>
        public EventPropertyBool(EventPropertyBool other) : this()
        {
            // CopyEntity fills this instance from other after the default constructor has set
            // _Type.
            CopyEntity(other);
        }

        /// <summary>
        /// Value, of type bool.
        /// </summary>
        public bool Value
        {
            // Alias for ValueBool, so reads and writes share its change tracking.
            get { return ValueBool; }
            set { ValueBool = value; }
        }

        /// <summary>
        /// cloner to copy properties
        /// </summary>
        /// <returns>Data property</returns>
        public override EventProperty Clone()
        {
            // Clone builds a new instance through the copy constructor.
            return new EventPropertyBool(this);
        }

        /// <summary>
        /// Creates a typed event property from a dynamic parameter
        /// </summary>
        /// <param name="eventProperty">The Event Property</param>
        /// <returns></returns>
        public static EventProperty CreateFromDynamic(dynamic eventProperty)
        {
            // The base helper is called dynamically, so its return value is converted to this type
            // at run time.
            EventPropertyBool result = new EventPropertyBool();
            result = EventProperty.CreateFromDynamic(eventProperty, result);
            // Writes the field directly, so no change notification is raised while the object is
            // built. A missing ValueBool member fails at run time.
            result._ValueBool = eventProperty.ValueBool;
            return result;
        }

    }//end class
}//end namespace
