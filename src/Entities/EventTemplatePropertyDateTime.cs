/*
 * DateTime event template property, whose setter refuses values outside the range SqlDateTime can
 * hold before raising any notification. Construction sets the DateTime discriminator, Value
 * forwards to ValueDateTime, and Clone copies through the copy constructor and CopyEntity.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>The EventTemplatePropertyDateTime Entity.
	/// </summary>
	[Serializable]
	public class EventTemplatePropertyDateTime : EventTemplateProperty, VALNEVIK.Huxley.BusinessLayer.API.IDataProperty<System.DateTime>
	{
		private System.DateTime _ValueDateTime;  
		#region Constructors
		public EventTemplatePropertyDateTime()
		: base()
		{
			// Replaces the base constructor's None discriminator.
			_Type = (int)EventTemplatePropertyTypes.DateTime;
		}

		public EventTemplatePropertyDateTime(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#endregion
		#region Custom Attributes
		#endregion Custom Attributes
		/// <summary>
		/// The column type is set to datetime, which matches the SqlDateTime bounds checked in the
		/// setter.
		/// </summary>
		[Mapped]
		[Column("ValueDateTime", TypeName="datetime")]
		public System.DateTime ValueDateTime
		{
			get
			{
				return _ValueDateTime;
			}
			set
			{
				if (_ValueDateTime != value)
				{
					// Only a changed value is range-checked. Assigning DateTime.MinValue throws,
					// because it lies below SqlDateTime.MinValue, while a value equal to the one
					// already held, including the default after construction, skips the test.
					if (value < (DateTime)System.Data.SqlTypes.SqlDateTime.MinValue || value > (DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue)
						throw new HuxleyDataException(ExceptionCodes.DataAccess_DateOutsideValidRange, "Invalid Date", value);

					SendPropertyChanging();
					_ValueDateTime = value;
					SendPropertyChanged("ValueDateTime");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Creates an EventTemplatePropertyDateTime.
		/// </summary>
		public EventTemplatePropertyDateTime(string name, DateTime value) : this()
		{
			Name = name;
			// Goes through the checked setter, so an out-of-range value makes the constructor
			// throw HuxleyDataException.
			Value = value;
		}


		/// <summary>
		/// Creates an EventTemplatePropertyDateTime by cloning another.
		/// </summary>
		public EventTemplatePropertyDateTime(EventTemplatePropertyDateTime other) : this()
		{
			CopyEntity(other);
		}

		public DateTime Value
		{
			get { return ValueDateTime; }
			set { ValueDateTime = value; }
		}
		#region Included Code
		public override EventTemplateProperty Clone()
		{
			return new EventTemplatePropertyDateTime(this);
		}
		#endregion

		#region Static Type Discriminator Ids
		/// <summary>
		/// Static discriminator number. The constructor uses the enum member.
		/// </summary>
		[NonSerialized]
		public static int EventTemplatePropertyDateTime_TypeId = 5;
		#endregion
		#region Included Code

		#endregion

	}
}
