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
    /// Serializable event property holding an int in the ValueInt column.
    /// </summary>
    [global::System.Serializable]
    public class EventPropertyInt : EventProperty, IDataProperty<int>
    {
        /// <summary>
        /// Numeric identifier for this property kind. It is static, so it is shared by every
        /// instance.
        /// </summary>
        [NonSerialized]
        public static int EventPropertyInt_TypeId = 1;
        /// <summary>
        /// Default Constructor.
        /// </summary>
        /// <returns>Nothing.</returns>
        public EventPropertyInt()
        {
            // Every constructor chains here, so _Type is set before any other field is assigned.
            _Type = (int)EventPropertyType.PropertyTypeInt;
        }

        /// <summary>
        /// Minimal constructor.
        /// </summary>
        /// <param name="lazyLoader">The lazy loader for this entity.</param>
        /// <param name="loadInvoker">The load invoker, which permits you to invoke lazy loader methods on a different thread.</param>
        /// <returns>Nothing.</returns>
        public EventPropertyInt(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            // Keeps the loader and invoker that Entity Framework Core passes in when it
            // materialises this entity.
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        #region Class Property Declarations

        /// <summary>
        /// Backing field. It starts at 0, so assigning 0 to a new instance raises no change
        /// notification.
        /// </summary>
        private int _ValueInt;

        /// <summary>
        /// SystemProperty.ValueInt of type Int.<br/><br/>
        /// </summary>
        [Mapped()]
        [Column("ValueInt")]
        public int ValueInt
        {
            get { return _ValueInt; }
            set
            {
                if(_ValueInt != value)
                {
                    // Order matters: changing is announced before the field moves and changed
                    // after. Equal values skip all of this.
                    SendPropertyChanging();
                    _ValueInt = value;
                    SendPropertyChanged("ValueInt");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        #endregion

        /// <summary>
        /// Defining Constructor
        /// </summary>
        public EventPropertyInt(string name, int value)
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
        public EventPropertyInt(EventPropertyInt other)
            : this()
        {
            // CopyEntity fills this instance from other after the default constructor has set
            // _Type.
            CopyEntity(other);
        }

        /// <summary>
        /// Value, of type int.
        /// </summary>
        public int Value
        {
            // Alias for ValueInt, so reads and writes share its change tracking.
            get { return ValueInt; }
            set { ValueInt = value; }
        }

        /// <summary>
        /// cloner to copy properties
        /// </summary>
        /// <returns>Data property</returns>
        public override EventProperty Clone()
        {
            // Clone builds a new instance through the copy constructor.
            return new EventPropertyInt(this);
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
            EventPropertyInt result = new EventPropertyInt();
            result = EventProperty.CreateFromDynamic(eventProperty, result);
            // Writes the field directly, so no change notification is raised. A missing ValueInt
            // member fails at run time.
            result._ValueInt = eventProperty.ValueInt;
            return result;
        }

    }//end class
}//end namespace
