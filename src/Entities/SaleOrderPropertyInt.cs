using System;
using VALNEVIK.Huxley.API;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	#region class SaleOrderPropertyInt

	/////<summary>
	/////SaleOrderPropertyInt entity class.<br/><br/>
	/////</summary>
	[Serializable]
	public class SaleOrderPropertyInt : SaleOrderProperty, IDataProperty<int>
	{
		#region Member Variables

		/// <summary>
		/// Type discriminator for this subclass; it must stay distinct from the ids of the other
		/// property subclasses sharing the same base.
		/// </summary>
		[NonSerialized] public static int SaleOrderPropertyInt_TypeId = 1;

		private int _ValueInt;

		#endregion

		#region Class Property Declarations

		/// <summary>
		/// Gets or sets the ValueInt property.<br/>
		/// <br/>
		/// Mapped to database field: SaleOrderPropertyInt.ValueInt<br/>
		/// Property type: int<br/>
		/// Table column type: int<br/>
		/// Length: 0, Precision: 10, Scale: 0<br/>
		/// Nullable: NO, Provider specific: NO.<br/>
		/// </summary>
		[Mapped]
		[Column("ValueInt")]
		public int ValueInt { get => _ValueInt;
			set {
				// Setting the same value again raises no notifications and no change detection.
				if ((_ValueInt != value)) {
					// Changing is raised before the field is written and Changed after, so
					// listeners see the old value first and then the new one.
					SendPropertyChanging();
					_ValueInt = value;
					SendPropertyChanged("ValueInt");
					   ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		#endregion

		#region Additional Properties

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the SaleOrderPropertyInt class.<br/>
		/// <br/>
		/// This constructor will create a new default entity.
		/// </summary>
		public SaleOrderPropertyInt()
			: base()
		{
			// Every constructor chains to this one, so the property type is always Int whichever
			// overload is used.
			_Type = SaleOrderPropertyType.Int;
		}

		/// <summary>
		/// Initializes a new instance of the SaleOrderPropertyInt class.<br/>
		/// <br/>
		/// This constructor will create a new default core entity that supports change detection and lazyloading.
		/// </summary>
		/// <param name="lazyLoader"></param>
		/// <param name="loadInvoker"></param>
		public SaleOrderPropertyInt(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		/// <summary>
		/// Initializes a new instance of the SaleOrderPropertyInt class.<br/>
		/// <br/>
		/// This constructor will create a new entity with the provided details.
		/// </summary>
		public SaleOrderPropertyInt(string name, int value)
			: this()
		{
			Name = name;
			Value = value;
		}


		public SaleOrderPropertyInt(SaleOrderPropertyInt other)
			: this()
		{
			// Builds a new instance filled from the other one; used by Clone.
			CopyEntity(other);
		}

		#endregion

		#region Custom Methods

		#region IDataProperty<int> Members

		public int Value
		{
			get => (ValueInt);
			set => (ValueInt) = value;
		}

		#endregion

		public override SaleOrderProperty Clone()
		{
			return new SaleOrderPropertyInt(this);
		}

		/////<summary>
		/////Converts from dynamic type to <see cref="SaleOrderPropertyInt"/> entity class.<br/>
		/////Useful when deserializing entities from webapp.
		/////</summary>
		public static new SaleOrderProperty CreateFromDynamic(dynamic eventProperty, SaleOrder order)
		{
			SaleOrderPropertyInt entity = SaleOrderProperty.CreateFromDynamic(eventProperty, new SaleOrderPropertyInt(), order);

			// Writes the field directly, skipping change notifications; a dynamic long or double
			// does not convert implicitly to int, so the runtime binder throws for such values.
			entity._ValueInt = eventProperty.ValueInt;

			return entity;

		}

		#endregion
	}

	#endregion
}
