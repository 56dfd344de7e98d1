using System;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.Utilities;

using System.ComponentModel.DataAnnotations.Schema;


namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// A simple Draft Entity property class that represents only single DateTime.
	/// </summary>
	[Serializable]
	public class DraftEntityPropertyDateTime : DraftEntityProperty, IDataProperty<DateTime>
	{
		#region Members

		private DateTime _ValueDateTime;

		#endregion

		#region Constructors

		/// <summary>
		/// Instantiates a new instance of the <see cref="DraftEntityPropertyDateTime"/> class.
		/// </summary>
		/// <param name="name">The name of the property.</param>
		/// <param name="value">The initial value of the property.</param>
		public DraftEntityPropertyDateTime(string name, DateTime value)
			: this()
		{
			Name = name;
			Value = value;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DraftEntityPropertyDateTime"/> class.
		/// </summary>
		/// <param name="other">Other instance from which to copy from.</param>
		public DraftEntityPropertyDateTime(DraftEntityPropertyDateTime other) : this()
		{
			// CopyEntity runs after this() has set the type.
			CopyEntity(other);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		/// <value>
		/// The <see cref="System.DateTime"/> holding the value.
		/// </value>
		public DateTime Value
		{
			// Value forwards to ValueDateTime, so setting it also gets the range check and change
			// events.
			get { return ValueDateTime; }
			set { ValueDateTime = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Clones this instance.
		/// </summary>
		/// <returns>The clone.</returns>
		public override DraftEntityProperty Clone()
		{
			// Builds the clone through the copy constructor.
			return new DraftEntityPropertyDateTime(this);
		}

		/// <summary>
		/// Creates a new instance with values take from the parameter.
		/// </summary>
		/// <param name="eventProperty">The event property.</param>
		/// <returns>The cloned entity.</returns>
		public static DraftEntityProperty CreateFromDynamic(dynamic eventProperty)
		{
			var clone = new DraftEntityPropertyDateTime();

			// The base helper fills the shared members and returns the instance to use, so the
			// result is reassigned.
			clone = DraftEntityProperty.CreateFromDynamic(eventProperty, clone);

			// Writes the field directly, so a value from the dynamic source skips the range check
			// and raises no change events; it throws if the source value is not a DateTime.
			clone._ValueDateTime = (DateTime)eventProperty.ValueDateTime;

			return clone;
		}
		#endregion

		/// <summary>
		/// [Type ID] = 5
		/// </summary>
		[NonSerialized]
		public static int DraftEntityPropertyDateTime_TypeId = 5;

		/// <summary>
		/// Initializes a new instance of the <see cref="DraftEntityPropertyDateTime"/> class.
		/// </summary>
		public DraftEntityPropertyDateTime()
		{
			// Every other constructor chains here so the property type is always DateTime.
			_Type = DraftEntityPropertyType.DateTime;
		}
    /// <summary>
    /// Initializes a new instance of the <see cref="DraftEntityPropertyDateTime"/> class.
    /// </summary>
    /// <param name="lazyLoader">The lazy loader.</param>
    /// <param name="loadInvoker">The load invoker.</param>
    public DraftEntityPropertyDateTime(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
    {
      this._LazyLoader = lazyLoader;
      this._LoadInvoker = loadInvoker;
    }

		/// <summary>
		/// Gets or sets the value of the ValueDateTime on the given [DraftEntityPropertyDateTime].
		/// </summary>
		/// <returns>
		/// The value of the ValueDateTime on the given [DraftEntityPropertyDateTime].
		/// </returns>
		[MappedAttribute]
		[Column("ValueDateTime", TypeName = "datetime")]
		public System.DateTime ValueDateTime
		{
			get { return this._ValueDateTime; }
			set
			{
				// Setting the same value again raises no change events and skips the range check.
				if ( this._ValueDateTime != value )
				{
					// SQL Server's datetime column type only covers SqlDateTime.MinValue to
					// MaxValue, so default(DateTime) (year 1) is rejected here rather than failing
					// later when the data layer saves.
					if (value < (System.DateTime)System.Data.SqlTypes.SqlDateTime.MinValue || value > (System.DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue)
					{
						throw new HuxleyDataException(ExceptionCodes.InvalidDate, "Invalid Date", value);
					}

					// Changing is raised before the field is written and Changed after, so
					// listeners see the old value first and the new one second.
					this.SendPropertyChanging();
					this._ValueDateTime = value;
          this.SendPropertyChanged("ValueDateTime");
          ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
        }
			}
		}
	}
}
