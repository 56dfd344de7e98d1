/*
 * Boolean event template property. The constructor sets the Bool discriminator, ValueBool is the
 * mapped column, and Value forwards to it so the change-notification pattern applies to both.
 * Clone copies through the copy constructor and CopyEntity.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>The EventTemplatePropertyBool Entity.
	/// </summary>
	[Serializable]
	public class EventTemplatePropertyBool : EventTemplateProperty, VALNEVIK.Huxley.BusinessLayer.API.IDataProperty<System.Boolean>
	{
		private System.Boolean _ValueBool;  
		#region Constructors
		public EventTemplatePropertyBool()
		: base()
		{
			// Overrides the None discriminator that the base constructor just set.
			_Type = (int)EventTemplatePropertyTypes.Bool;
		}

		public EventTemplatePropertyBool(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#endregion
		#region Custom Attributes
		#endregion Custom Attributes
		[Mapped]
		[Column("ValueBool")]
		public System.Boolean ValueBool
		{
			get
			{
				return _ValueBool;
			}
			set
			{
				if (_ValueBool != value)
				{
					SendPropertyChanging();
					_ValueBool = value;
					SendPropertyChanged("ValueBool");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Creates an EventTemplatePropertyBool.
		/// </summary>
		public EventTemplatePropertyBool(string name, bool value) : this()
		{
			Name = name;
			// On a fresh entity _ValueBool is false, so passing false is no change and raises
			// nothing. Passing true runs the notifications.
			Value = value;
		}


		/// <summary>
		/// Creates an EventTemplatePropertyBool by cloning another.
		/// </summary>
		public EventTemplatePropertyBool(EventTemplatePropertyBool other) : this()
		{
			// Runs after this(), so the Bool discriminator is set before CopyEntity copies the
			// source.
			CopyEntity(other);
		}

		public bool Value
		{
			get { return ValueBool; }
			set { ValueBool = value; }
		}
		#region Included Code
		public override EventTemplateProperty Clone()
		{
			return new EventTemplatePropertyBool(this);
		}
		#endregion

		#region Static Type Discriminator Ids
		/// <summary>
		/// Static copy of the discriminator number. The constructor uses the enum member instead.
		/// </summary>
		[NonSerialized]
		public static int EventTemplatePropertyBool_TypeId = 4;
		#endregion
		#region Included Code

		#endregion

	}
}
