using System;
using VALNEVIK.Huxley.API;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	#region class SaleOrderPropertyFloat

	/////<summary>
	/////SaleOrderPropertyFloat entity class.<br/><br/>
	/////</summary>
	[Serializable]
	public class SaleOrderPropertyFloat : SaleOrderProperty, IDataProperty<double>
	{
		#region Member Variables

		/// <summary>
		/// Type discriminator for this subclass; it must stay distinct from the ids of the other
		/// property subclasses sharing the same base.
		/// </summary>
		[NonSerialized] public static int SaleOrderPropertyFloat_TypeId = 3;

		private double _ValueFloat;

		#endregion

		#region Class Property Declarations

		/// <summary>
		/// Gets or sets the ValueFloat property.<br/>
		/// <br/>
		/// Mapped to database field: SaleOrderPropertyFloat.ValueFloat<br/>
		/// Property type: float<br/>
		/// Table column type: float<br/>
		/// Length: 0, Precision: 53, Scale: 0<br/>
		/// Nullable: NO, Provider specific: NO.<br/>
		/// </summary>
		[Mapped]
		[Column("ValueFloat")]
		public double ValueFloat { get => _ValueFloat;
			set {
				// Exact comparison: NaN never equals itself, so assigning NaN always counts as a
				// change.
				if ((_ValueFloat != value)) {
					// Changing is raised before the field is written and Changed after, so
					// listeners see the old value first and then the new one.
					SendPropertyChanging();
					_ValueFloat = value;
					SendPropertyChanged("ValueFloat");
					   ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		#endregion

		#region Additional Properties

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the SaleOrderPropertyFloat class.<br/>
		/// <br/>
		/// This constructor will create a new default entity.
		/// </summary>
		public SaleOrderPropertyFloat()
			: base()
		{
			// Every constructor chains to this one, so the property type is always Float whichever
			// overload is used.
			_Type = SaleOrderPropertyType.Float;
		}

		/// <summary>
		/// Initializes a new instance of the SaleOrderPropertyFloat class.<br/>
		/// <br/>
		/// This constructor will create a new default core entity that supports change detection and lazyloading.
		/// </summary>
		/// <param name="lazyLoader"></param>
		/// <param name="loadInvoker"></param>
		public SaleOrderPropertyFloat(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		/// <summary>
		/// Initializes a new instance of the SaleOrderPropertyFloat class.<br/>
		/// <br/>
		/// This constructor will create a new entity with the provided details.
		/// </summary>
		public SaleOrderPropertyFloat(string name, double value)
			: this()
		{
			Name = name;
			Value = value;
		}


		public SaleOrderPropertyFloat(SaleOrderPropertyFloat other)
			: this()
		{
			// Builds a new instance filled from the other one; used by Clone.
			CopyEntity(other);
		}

		#endregion

		#region Custom Methods

		#region IDataProperty<double> Members

		public double Value 
		{ 
			get => (ValueFloat);
			set => (ValueFloat) = value;
		}

		#endregion

		public override SaleOrderProperty Clone()
		{
			return new SaleOrderPropertyFloat(this);
		}

		/////<summary>
		/////Converts from dynamic type to <see cref="SaleOrderPropertyFloat"/> entity class.<br/>
		/////Useful when deserializing entities from webapp.
		/////</summary>
		public static new SaleOrderProperty CreateFromDynamic(dynamic eventProperty, SaleOrder order)
		{
			SaleOrderPropertyFloat entity = SaleOrderProperty.CreateFromDynamic(eventProperty, new SaleOrderPropertyFloat(), order);

			// Writes the field directly, skipping change notifications; the dynamic value must
			// convert implicitly to double, for example an int 3 becomes 3.0, or the runtime
			// binder throws.
			entity._ValueFloat = eventProperty.ValueFloat;

			return entity;

		}

		#endregion
	}

	#endregion
}
