/*
 * Double-valued event template property. The constructor sets the Float discriminator, ValueFloat
 * holds the mapped column, and Value forwards to it so notifications and change detection run
 * through one setter. Clone copies through the copy constructor and CopyEntity.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>The EventTemplatePropertyFloat Entity.
	/// </summary>
	[Serializable]
	public class EventTemplatePropertyFloat : EventTemplateProperty, VALNEVIK.Huxley.BusinessLayer.API.IDataProperty<System.Double>
	{
		private System.Double _ValueFloat;  
		#region Constructors
		public EventTemplatePropertyFloat()
		: base()
		{
			// Replaces the None discriminator that the base constructor set.
			_Type = (int)EventTemplatePropertyTypes.Float;
		}

		public EventTemplatePropertyFloat(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#endregion
		#region Custom Attributes
		#endregion Custom Attributes
		[Mapped]
		[Column("ValueFloat")]
		public System.Double ValueFloat
		{
			get
			{
				return _ValueFloat;
			}
			set
			{
				// Double != follows IEEE rules: NaN != NaN is true, so assigning NaN over NaN
				// raises events each time, while 0.0 and -0.0 compare equal and raise nothing.
				if (_ValueFloat != value)
				{
					SendPropertyChanging();
					_ValueFloat = value;
					SendPropertyChanged("ValueFloat");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Creates an EventTemplatePropertyFloat.
		/// </summary>
		public EventTemplatePropertyFloat(string name, double value) : this()
		{
			Name = name;
			// Passing 0.0 to a fresh entity is no change, so no events fire.
			Value = value;
		}


		/// <summary>
		/// Creates an EventTemplatePropertyFloat by cloning another.
		/// </summary>
		public EventTemplatePropertyFloat(EventTemplatePropertyFloat other) : this()
		{
			CopyEntity(other);
		}

		public double Value
		{
			get { return ValueFloat; }
			set { ValueFloat = value; }
		}
		#region Included Code
		public override EventTemplateProperty Clone()
		{
			return new EventTemplatePropertyFloat(this);
		}
		#endregion

		#region Static Type Discriminator Ids
		/// <summary>
		/// Static discriminator number. The constructor uses the enum member instead.
		/// </summary>
		[NonSerialized]
		public static int EventTemplatePropertyFloat_TypeId = 3;
		#endregion
		#region Included Code

		#endregion

	}
}
