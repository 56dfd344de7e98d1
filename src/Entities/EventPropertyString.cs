/*
 * Stores one string-valued event property as an EventProperty subclass, with its text in a mapped
 * ValueString column annotated to 255 characters. Construction stamps the String discriminator
 * into the inherited _Type. Value forwards to ValueString, whose setter raises change
 * notifications and forces change detection only when the text actually differs. Clone goes
 * through the copy constructor and CopyEntity, while CreateFromDynamic fills the shared fields
 * through EventProperty.CreateFromDynamic and then the string itself.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>The EventPropertyString Entity.
	/// </summary>
	[Serializable]
	public class EventPropertyString : EventProperty, VALNEVIK.Huxley.BusinessLayer.API.IDataProperty<System.String>
	{
		private System.String _ValueString;  
		#region Constructors
		public EventPropertyString()
		: base()
		{
			// Runs after the base constructor, so the String discriminator replaces whatever the
			// base set.
			_Type = (int)EventPropertyTypes.String;
		}

		public EventPropertyString(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#endregion
		#region Custom Attributes
		#endregion Custom Attributes
		[Mapped]
		[StringLength(255)]
		[Column("ValueString")]
		public System.String ValueString
		{
			get
			{
				return _ValueString;
			}
			set
			{
				// String != compares contents, so assigning equal text held in another instance
				// raises no events.
				if (_ValueString != value)
				{
					SendPropertyChanging();
					_ValueString = value;
					SendPropertyChanged("ValueString");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Creates an EventPropertyString.
		/// </summary>
		public EventPropertyString(string name, string value) : this()
		{
			Name = name;
			// Goes through ValueString, so a null value on a fresh entity is no change and raises
			// nothing.
			Value = value;
		}


		/// <summary>
		/// Creates an EventPropertyString by cloning another.
		/// </summary>
		public EventPropertyString(EventPropertyString other) : this()
		{
			CopyEntity(other);
		}

		public string Value
		{
			get { return ValueString; }
			set { ValueString = value; }
		}
		#region Included Code
		public override EventProperty Clone()
		{
			return new EventPropertyString(this);
		}
		#endregion

		#region Dynamic Conversion
		/// <summary>
		/// Optimised conversion to this entity.
		/// </summary>
		public static new EventProperty CreateFromDynamic(dynamic eventProperty)
		{
			EventPropertyString entity = new EventPropertyString();
			entity = EventProperty.CreateFromDynamic(eventProperty, entity);

			// Writes the backing field, not the property, so conversion raises no PropertyChanging
			// or PropertyChanged events and no change detection.
			entity._ValueString = eventProperty.ValueString;
			return entity;
		}
		#endregion

		#region Static Type Discriminator Ids
		/// <summary>
		/// Marked NonSerialized; the constructor sets _Type from the enum member, not from this
		/// number.
		/// </summary>
		[NonSerialized]
		public static int EventPropertyString_TypeId = 2;
		#endregion
		#region Included Code

		#endregion

	}
}
