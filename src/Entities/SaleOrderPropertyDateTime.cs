using VALNEVIK.Huxley.API;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.Utilities.Context;
using System;
using System.Data.SqlTypes;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	#region class SaleOrderPropertyDateTime

	/////<summary>
	/////SaleOrderPropertyDateTime entity class.<br/><br/>
	/////</summary>
	[Serializable]
	public class SaleOrderPropertyDateTime : SaleOrderProperty, IDataProperty<DateTime>
	{
		#region Member Variables

		/// <summary>
		/// Type discriminator for this subclass; it must stay distinct from the ids of the other
		/// property subclasses sharing the same base.
		/// </summary>
		[NonSerialized] public static int SaleOrderPropertyDateTime_TypeId = 5;

		private DateTime _ValueDateTime;

		#endregion

		#region Class Property Declarations

		/// <summary>
		/// Gets or sets the ValueDateTime property.<br/>
		/// <br/>
		/// Mapped to database field: SaleOrderPropertyDateTime.ValueDateTime<br/>
		/// Property type: datetime<br/>
		/// Table column type: datetime<br/>
		/// Length: 0, Precision: 3, Scale: 0<br/>
		/// Nullable: NO, Provider specific: NO.<br/>
		/// </summary>
		[Mapped]
		[Column("ValueDateTime", TypeName = "datetime")]
		public System.DateTime ValueDateTime { get => _ValueDateTime;
			set {
				// Setting the same value again raises no notifications and no change detection.
				if ((_ValueDateTime != value)) {
					// SQL Server datetime only holds dates from 1753-01-01 to 9999-12-31, so
					// values outside that range are rejected here rather than at save time;
					// DateTime.MinValue is one of them.
					if ((value < System.Data.SqlTypes.SqlDateTime.MinValue.Value) 
								|| (value > System.Data.SqlTypes.SqlDateTime.MaxValue.Value)) {
						throw new HuxleyDataException(ExceptionCodes.InvalidDate, "Invalid Date", value);
					}
					// Changing is raised before the field is written and Changed after, so
					// listeners see the old value first and then the new one.
					SendPropertyChanging();
					_ValueDateTime = value;
					SendPropertyChanged("ValueDateTime");
					   ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		#endregion

		#region Additional Properties

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the SaleOrderPropertyDateTime class.<br/>
		/// <br/>
		/// This constructor will create a new default entity.
		/// </summary>
		public SaleOrderPropertyDateTime()
			: base()
		{
			// Every constructor chains to this one, so the property type is always DateTime
			// whichever overload is used.
			_Type = SaleOrderPropertyType.DateTime;
		}

		/// <summary>
		/// Initializes a new instance of the SaleOrderPropertyDateTime class.<br/>
		/// <br/>
		/// This constructor will create a new default core entity that supports change detection and lazyloading.
		/// </summary>
		/// <param name="lazyLoader"></param>
		/// <param name="loadInvoker"></param>
		public SaleOrderPropertyDateTime(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		/// <summary>
		/// Initializes a new instance of the SaleOrderPropertyDateTime class.<br/>
		/// <br/>
		/// This constructor will create a new entity with the provided details.
		/// </summary>
		public SaleOrderPropertyDateTime(string name, DateTime value)
			: this()
		{
			Name = name;
			// Assigning through Value goes through the ValueDateTime setter, so a date outside the
			// SQL range throws here.
			Value = value;
		}


		public SaleOrderPropertyDateTime(SaleOrderPropertyDateTime other)
			: this()
		{
			// Builds a new instance filled from the other one; used by Clone.
			CopyEntity(other);
		}

		#endregion

		#region Custom Methods

		#region IDataProperty<DateTime> Members

		public DateTime Value
		{
			get => (ValueDateTime);
			set => (ValueDateTime) = value;
		}

		#endregion

		public override SaleOrderProperty Clone()
		{
			return new SaleOrderPropertyDateTime(this);
		}

		/////<summary>
		/////Converts from dynamic type to <see cref="SaleOrderPropertyDateTime"/> entity class.<br/>
		/////Useful when deserializing entities from webapp.
		/////</summary>
		public static new SaleOrderProperty CreateFromDynamic(dynamic eventProperty, SaleOrder order)
		{
			SaleOrderPropertyDateTime entity = SaleOrderProperty.CreateFromDynamic(eventProperty, new SaleOrderPropertyDateTime(), order);

			// Writes the field directly, skipping the range check and change notifications; the
			// dynamic value must convert to DateTime or the runtime binder throws.
			entity._ValueDateTime = eventProperty.ValueDateTime;

			return entity;

		}

		#endregion
	}

	#endregion
}
