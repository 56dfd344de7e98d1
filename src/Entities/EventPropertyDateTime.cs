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
    /// <summary>Class that represents a Huxley Event Property for a DateTime value.</summary>
    [Serializable]
    public class EventPropertyDateTime : EventProperty, IDataProperty<DateTime>
    {
        /// <summary>Identifier that represents the type of object.</summary>
        [NonSerialized]
        public static int EventPropertyDateTime_TypeId = 5;

        /// <summary>
        /// Default Constructor.
        /// </summary>
        /// <returns>Nothing.</returns>
        public EventPropertyDateTime()
        {
            // Every constructor chains here, so _Type is set before any other field is assigned.
            _Type = (int)EventPropertyType.PropertyTypeDateTime;
        }

        /// <summary>
        /// Minimal constructor.
        /// </summary>
        /// <param name="lazyLoader">The lazy loader for this entity.</param>
        /// <param name="loadInvoker">The load invoker, which permits you to invoke lazy loader methods on a different thread.</param>
        /// <returns>Nothing.</returns>
        public EventPropertyDateTime(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            // Keeps the loader and invoker that Entity Framework Core passes in when it
            // materialises this entity.
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
        #region Class Property Declarations
        /// <summary>
        /// Backing field. It starts at DateTime.MinValue, which lies below the SQL datetime range.
        /// </summary>
        private DateTime _ValueDateTime;

        /// <summary>
        /// SystemProperty.ValueDateTime of type DateTime.<br/><br/>
        /// </summary>
        [Mapped(), Column("ValueDateTime", TypeName = @"datetime")]
        public DateTime ValueDateTime
        {
            get { return _ValueDateTime; }
            set
            {
                // The range check runs only when the value differs. Assigning DateTime.MinValue to
                // a new instance is therefore a no-op and does not throw.
                if (_ValueDateTime != value)
                {
                    // The column is SQL datetime, which only holds 1753-01-01 to 9999-12-31
                    // 23:59:59.997. For example, 1700-05-01 throws before any notification is sent
                    // or the field is changed.
                    if (value < (DateTime)System.Data.SqlTypes.SqlDateTime.MinValue || value > (DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue)
                    {
                        throw
                            new HuxleyDataException(ExceptionCodes.InvalidDateFormat, "Invalid Date", value);
                    }

                    // Order matters: changing is announced before the field moves and changed
                    // after. This only happens once the range check has passed.
                    SendPropertyChanging();
                    _ValueDateTime = value;
                    SendPropertyChanged("ValueDateTime");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        #endregion
        /// <summary>
        /// Defining Constructor
        /// </summary>
        public EventPropertyDateTime(string name, DateTime value)
            : this()
        {
            // Value goes through the range-checked setter, so an out-of-range date throws here.
            Name = name;
            Value = value;
        }

        /// <summary>
        ///  Copy Constructor.
        /// </summary>
        /// <param name="other"></param>
        public EventPropertyDateTime(EventPropertyDateTime other)
            : this()
        {
            // CopyEntity fills this instance from other after the default constructor has set
            // _Type.
            CopyEntity(other);
        }

        /// <summary>
        /// Value, of type DateTime.
        /// </summary>
        public DateTime Value
        {
            // Alias for ValueDateTime, so writes share its range check and change tracking.
            get { return ValueDateTime; }
            set { ValueDateTime = value; }
        }

        /// <summary>
        /// Cloner to copy properties
        /// </summary>
        /// <returns>Data property</returns>
        public override EventProperty Clone()
        {
            // Clone builds a new instance through the copy constructor.
            return new EventPropertyDateTime(this);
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
            EventPropertyDateTime result = new EventPropertyDateTime();
            result = EventProperty.CreateFromDynamic(eventProperty, result);
            // Writes the field directly, so neither the setter's range check nor its notifications
            // run here.
            result._ValueDateTime = eventProperty.ValueDateTime;
            return result;
        }

    }// end class
}// end namespace
