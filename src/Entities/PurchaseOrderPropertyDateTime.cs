/*
 * Holds a purchase-order property with a date-and-time value, type code 5. Value forwards to
 * ValueDateTime, whose setter range-checks a changed value, raises changing and changed
 * notifications and forces change detection. Clone uses the copy constructor, and
 * CreateFromDynamic lets the base fill shared fields, then sets the backing field directly.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using System;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using Microsoft.EntityFrameworkCore;
	using Microsoft.EntityFrameworkCore.Infrastructure;

	using VALNEVIK.Huxley.BusinessLayer.API;
	using VALNEVIK.Huxley.API;
	using VALNEVIK.Huxley.Utilities;

	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.Utilities.Context;

	[Serializable]
	public class PurchaseOrderPropertyDateTime : PurchaseOrderProperty, IDataProperty<System.DateTime>
	{
		/// <summary>
		/// Default constructor. Use this constructor to mark this instance as New (status).
		/// </summary>
		public PurchaseOrderPropertyDateTime()
		: base()
		{
			this._Type = 5;
		}

		/// <summary>
		/// Default constructor with context. Use this constructor to mark this instance as New (status).
		/// </summary>
		public PurchaseOrderPropertyDateTime(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}

		private System.DateTime _ValueDateTime;
		[MappedAttribute]
		[Column("ValueDateTime", TypeName = "datetime")]
		public System.DateTime ValueDateTime
		{
			get { return this._ValueDateTime; }
			set
			{
				// Equal values return before the range check. A new instance holds
				// default(DateTime), so assigning DateTime.MinValue to it does nothing instead of
				// throwing.
				if (this._ValueDateTime != value)
				{
					// Values the SqlDateTime type cannot hold throw here, before any notification,
					// and leave the stored value unchanged.
					if (value < System.Data.SqlTypes.SqlDateTime.MinValue.Value || value > System.Data.SqlTypes.SqlDateTime.MaxValue.Value)
						throw new HuxleyDataException(ExceptionCodes.HBPCommonInvalidDate, "Invalid Date", value);

					SendPropertyChanging();
					this._ValueDateTime = value;
					SendPropertyChanged("ValueDateTime");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		public PurchaseOrderPropertyDateTime(string name, DateTime value)
			: this()
		{
			this.Name = name;
			// Goes through Value so the range check and notifications apply.
			Value = value;
		}

		public PurchaseOrderPropertyDateTime(PurchaseOrderPropertyDateTime other)
		: this()
		{
			this.CopyEntity(other);
		}

		#region IDataProperty<DateTime> Members

		public DateTime Value
		{
			get { return ValueDateTime; }
			set { ValueDateTime = value; }
		}

		#endregion

		public override PurchaseOrderProperty Clone()
		{
			return new PurchaseOrderPropertyDateTime(this);
		}

		#region Static methods

		[NonSerialized]
		public static int PurchaseOrderPropertyDateTime_TypeId = 5;

		public static PurchaseOrderProperty CreateFromDynamic(dynamic eventProperty, PurchaseOrder order)
		{
			PurchaseOrderPropertyDateTime result = new PurchaseOrderPropertyDateTime();
			result = PurchaseOrderProperty.CreateFromDynamic(eventProperty, result, order);

			// This is a direct field write, so the dynamic value skips the range check and
			// notifications, and a missing ValueDateTime member fails at run time.
			result._ValueDateTime = eventProperty.ValueDateTime;

			return result;
		}

		#endregion

	}
}
