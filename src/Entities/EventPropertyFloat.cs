using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Serializable event property holding a double in the ValueFloat column.
    /// </summary>
    [global::System.Serializable]
    public class EventPropertyFloat : EventProperty, IDataProperty<double>
    {
        /// <summary>
        /// Numeric identifier for this property kind. It is static, so it is shared by every
        /// instance.
        /// </summary>
        [NonSerialized]
        public static int EventPropertyFloat_TypeId = 3;

        /// <summary>
        /// Default Constructor.
        /// </summary>
        /// <returns>Nothing.</returns>
        public EventPropertyFloat()
        {
            // Every constructor chains here, so _Type is set before any other field is assigned.
            _Type = (int)EventPropertyType.PropertyTypeFloat;
        }

        /// <summary>
        /// Minimal constructor.
        /// </summary>
        /// <param name="lazyLoader">The lazy loader for this entity.</param>
        /// <param name="loadInvoker">The load invoker, which permits you to invoke lazy loader methods on a different thread.</param>
        /// <returns>Nothing.</returns>
        public EventPropertyFloat(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            // Keeps the loader and invoker that Entity Framework Core passes in when it
            // materialises this entity.
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        #region Class Property Declarations

        /// <summary>
        /// Backing field. It starts at 0.0.
        /// </summary>
        private double _ValueFloat;

        /// <summary>
        /// SystemProperty.ValueFloat of type Float.<br/><br/>
        /// </summary>
        [Mapped()]
        [Column("ValueFloat")]
        public double ValueFloat
        {
            get { return _ValueFloat; }
            set
            {
                // Exact double comparison. NaN never equals itself, so assigning NaN always raises
                // notifications, even when the field is already NaN.
                if(_ValueFloat != value)
                {
                    // Order matters: changing is announced before the field moves and changed
                    // after.
                    SendPropertyChanging();
                    _ValueFloat = value;
                    SendPropertyChanged("ValueFloat");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        #endregion

        /// <summary>
        /// Defining Constructor
        /// </summary>
        public EventPropertyFloat(string name, double value)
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
        public EventPropertyFloat(EventPropertyFloat other)
            : this()
        {
            // CopyEntity fills this instance from other after the default constructor has set
            // _Type.
            CopyEntity(other);
        }

        /// <summary>
        /// Value, of type double.
        /// </summary>
        public double Value
        {
            // Alias for ValueFloat, so reads and writes share its change tracking.
            get { return ValueFloat; }
            set { ValueFloat = value; }
        }

        /// <summary>
        /// cloner to copy properties
        /// </summary>
        /// <returns>Data property</returns>
        public override EventProperty Clone()
        {
            // Clone builds a new instance through the copy constructor.
            return new EventPropertyFloat(this);
        }

        /// <summary>
        /// Creates a typed event property from a dynamic parameter
        /// </summary>
        /// <param name="eventProperty">The event property</param>
        /// <returns></returns>
        public static EventProperty CreateFromDynamic(dynamic eventProperty)
        {
            // The base helper is called dynamically, so its return value is converted to this type
            // at run time.
            EventPropertyFloat result = new EventPropertyFloat();
            result = EventProperty.CreateFromDynamic(eventProperty, result);
            // Writes the field directly, so no change notification is raised. A missing ValueFloat
            // member fails at run time.
            result._ValueFloat = eventProperty.ValueFloat;
            return result;
        }

    }//end class
}//end namespace
