using System;
using VALNEVIK.Huxley.API;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	#region class SaleOrderPropertyString

	/////<summary>
	/////SaleOrderPropertyString entity class.<br/><br/>
	/////</summary>
	[Serializable]
	public class SaleOrderPropertyString : SaleOrderProperty, IDataProperty<string>
	{
		#region Member Variables

		/// <summary>
		/// Type discriminator for this subclass; it must stay distinct from the ids of the other
		/// property subclasses sharing the same base.
		/// </summary>
		[NonSerialized] public static int SaleOrderPropertyString_TypeId = 2;

		private string _ValueString;

		#endregion

		#region Class Property Declarations

		/// <summary>
		/// Gets or sets the ValueString property.<br/>
		/// <br/>
		/// Mapped to database field: SaleOrderPropertyString.ValueString<br/>
		/// Property type: string<br/>
		/// Table column type: nvarchar<br/>
		/// Length: 255, Precision: 0, Scale: 0<br/>
		/// Nullable: YES, Provider specific: NO.<br/>
		/// </summary>
		[Mapped]
		[StringLength(255)]
		[Column("ValueString")]
		public string ValueString { get => _ValueString;
			set {
				// String equality compares content, so assigning an equal string raises nothing;
				// null is allowed because the column is nullable.
				if ((_ValueString != value)) {
					// Changing is raised before the field is written and Changed after, so
					// listeners see the old value first and then the new one.
					SendPropertyChanging();
					_ValueString = value;
					SendPropertyChanged("ValueString");
					   ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		#endregion

		#region Additional Properties

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the SaleOrderPropertyString class.<br/>
		/// <br/>
		/// This constructor will create a new default entity.
		/// </summary>
		public SaleOrderPropertyString()
			: base()
		{
			// Every constructor chains to this one, so the property type is always String
			// whichever overload is used.
			_Type = SaleOrderPropertyType.String;
		}

		/// <summary>
		/// Initializes a new instance of the SaleOrderPropertyString class.<br/>
		/// <br/>
		/// This constructor will create a new default core entity that supports change detection and lazyloading.
		/// </summary>
		/// <param name="lazyLoader"></param>
		/// <param name="loadInvoker"></param>
		public SaleOrderPropertyString(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		/// <summary>
		/// Initializes a new instance of the SaleOrderPropertyString class.<br/>
		/// <br/>
		/// This constructor will create a new entity with the provided details.
		/// </summary>
		public SaleOrderPropertyString(string name, string value)
			: this()
		{
			Name = name;
			Value = value;
		}


		public SaleOrderPropertyString(SaleOrderPropertyString other)
			: this()
		{
			// Builds a new instance filled from the other one; used by Clone.
			CopyEntity(other);
		}

		#endregion

		#region Custom Methods

		#region IDataProperty<string> Members

		public string Value
		{
			get => (ValueString);
			set => (ValueString) = value;
		}

		#endregion

		public override SaleOrderProperty Clone()
		{
			return new SaleOrderPropertyString(this);
		}

		/////<summary>
		/////Converts from dynamic type to <see cref="SaleOrderPropertyString"/> entity class.<br/>
		/////Useful when deserializing entities from webapp.
		/////</summary>
		public static new SaleOrderProperty CreateFromDynamic(dynamic eventProperty, SaleOrder order)
		{
			SaleOrderPropertyString entity = SaleOrderProperty.CreateFromDynamic(eventProperty, new SaleOrderPropertyString(), order);

			// Writes the field directly, skipping change notifications and any length check; the
			// column holds at most 255 characters.
			entity._ValueString = eventProperty.ValueString;

			return entity;

		}

		#endregion
	}

	#endregion
}
