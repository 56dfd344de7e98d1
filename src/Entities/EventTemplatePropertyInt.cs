/*
 * Int32-valued event template property. The constructor sets the Int discriminator, ValueInt is
 * the mapped column, and Value forwards to it so notifications and change detection live in one
 * setter. Clone copies through the copy constructor and CopyEntity.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>The EventTemplatePropertyInt Entity.
	/// </summary>
	[Serializable]
	public class EventTemplatePropertyInt : EventTemplateProperty, VALNEVIK.Huxley.BusinessLayer.API.IDataProperty<System.Int32>
	{
		private System.Int32 _ValueInt;  
		#region Constructors
		public EventTemplatePropertyInt()
		: base()
		{
			// Replaces the base constructor's None discriminator.
			_Type = (int)EventTemplatePropertyTypes.Int;
		}

		public EventTemplatePropertyInt(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#endregion
		#region Custom Attributes
		#endregion Custom Attributes
		[Mapped]
		[Column("ValueInt")]
		public System.Int32 ValueInt
		{
			get
			{
				return _ValueInt;
			}
			set
			{
				// Equal values are ignored. For example, setting 5 twice raises events only the
				// first time.
				if (_ValueInt != value)
				{
					SendPropertyChanging();
					_ValueInt = value;
					SendPropertyChanged("ValueInt");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Creates an EventTemplatePropertyInt.
		/// </summary>
		public EventTemplatePropertyInt(string name, int value) : this()
		{
			Name = name;
			// Passing 0 to a fresh entity matches the default and raises nothing.
			Value = value;
		}


		/// <summary>
		/// Creates an EventTemplatePropertyInt by cloning another.
		/// </summary>
		public EventTemplatePropertyInt(EventTemplatePropertyInt other) : this()
		{
			CopyEntity(other);
		}

		public int Value
		{
			get { return ValueInt; }
			set { ValueInt = value; }
		}
		#region Included Code
		public override EventTemplateProperty Clone()
		{
			return new EventTemplatePropertyInt(this);
		}
		#endregion

		#region Static Type Discriminator Ids
		/// <summary>
		/// Static discriminator number. The constructor uses the enum member instead.
		/// </summary>
		[NonSerialized]
		public static int EventTemplatePropertyInt_TypeId = 1;
		#endregion
		#region Included Code

		#endregion

	}
}
