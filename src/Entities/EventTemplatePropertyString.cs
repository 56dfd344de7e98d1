/*
 * String-valued event template property. The constructor sets the String discriminator,
 * ValueString is the mapped column annotated to 255 characters, and Value forwards to it so
 * notifications and change detection run in one setter. Clone copies through the copy constructor
 * and CopyEntity.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>The EventTemplatePropertyString Entity.
	/// </summary>
	[Serializable]
	public class EventTemplatePropertyString : EventTemplateProperty, VALNEVIK.Huxley.BusinessLayer.API.IDataProperty<System.String>
	{
		private System.String _ValueString;  
		#region Constructors
		public EventTemplatePropertyString()
		: base()
		{
			// Replaces the None discriminator that the base constructor set.
			_Type = (int)EventTemplatePropertyTypes.String;
		}

		public EventTemplatePropertyString(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#endregion
		#region Custom Attributes
		#endregion Custom Attributes
		/// <summary>
		/// StringLength only annotates the column. The setter itself does not check the length.
		/// </summary>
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
				// Content comparison, so equal text raises nothing. Replacing null with an empty
				// string counts as a change.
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
		/// Creates an EventTemplatePropertyString.
		/// </summary>
		public EventTemplatePropertyString(string name, string value) : this()
		{
			Name = name;
			// On a fresh entity a null value equals the default and raises nothing.
			Value = value;
		}


		/// <summary>
		/// Creates an EventTemplatePropertyString by cloning another.
		/// </summary>
		public EventTemplatePropertyString(EventTemplatePropertyString other) : this()
		{
			CopyEntity(other);
		}

		public string Value
		{
			get { return ValueString; }
			set { ValueString = value; }
		}
		#region Included Code
		public override EventTemplateProperty Clone()
		{
			return new EventTemplatePropertyString(this);
		}
		#endregion

		#region Static Type Discriminator Ids
		/// <summary>
		/// Same number as EventPropertyString_TypeId, but it belongs to the separate
		/// EventTemplateProperty hierarchy.
		/// </summary>
		[NonSerialized]
		public static int EventTemplatePropertyString_TypeId = 2;
		#endregion
		#region Included Code

		#endregion

	}
}
