/*
 * Holds a purchase-order property with a double value, type code 3, mapped to the ValueFloat
 * column. Value forwards to ValueFloat, whose setter acts only on a change, raising changing and
 * changed notifications and then forcing change detection. Clone uses the copy constructor and
 * CopyEntity, and CreateFromDynamic lets the base fill shared fields, then sets the backing field
 * directly.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using System;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using Microsoft.EntityFrameworkCore;
	using Microsoft.EntityFrameworkCore.Infrastructure;
	using VALNEVIK.Huxley.API;
	using VALNEVIK.Huxley.BusinessLayer.API;
	using VALNEVIK.Huxley.Utilities;

	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.Utilities.Context;

	[Serializable]
	public class PurchaseOrderPropertyFloat : PurchaseOrderProperty, IDataProperty<double>
	{
		/// <summary>
		/// Default constructor. Use this constructor to mark this instance as New (status).
		/// </summary>
		public PurchaseOrderPropertyFloat()
		: base()
		{
			// Must match PurchaseOrderPropertyFloat_TypeId, which also holds 3.
			this._Type = 3;
		}

		/// <summary>
		/// Default constructor with context. Use this constructor to mark this instance as New (status).
		/// </summary>
		public PurchaseOrderPropertyFloat(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}

		private double _ValueFloat;
		[MappedAttribute]
		[Column("ValueFloat")]
		public double ValueFloat
		{
			get { return this._ValueFloat; }
			set
			{
				// Uses double inequality. Assigning NaN when NaN is already stored still counts as
				// a change, since NaN != NaN is true, while 0.0 and -0.0 compare equal and are
				// skipped.
				if (this._ValueFloat != value)
				{
					SendPropertyChanging();
					this._ValueFloat = value;
					SendPropertyChanged("ValueFloat");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		public PurchaseOrderPropertyFloat(string name, double value)
			: this()
		{
			this.Name = name;
			Value = value;
		}

		public PurchaseOrderPropertyFloat(PurchaseOrderPropertyFloat other)
		: this()
		{
			this.CopyEntity(other);
		}

		#region IDataProperty<Double> Members

		public double Value
		{
			get { return ValueFloat; }
			set { ValueFloat = value; }
		}

		#endregion

		public override PurchaseOrderProperty Clone()
		{
			return new PurchaseOrderPropertyFloat(this);
		}

		#region Static methods

		[NonSerialized]
		public static int PurchaseOrderPropertyFloat_TypeId = 3;

		public static PurchaseOrderProperty CreateFromDynamic(dynamic eventProperty, PurchaseOrder order)
		{
			PurchaseOrderPropertyFloat result = new PurchaseOrderPropertyFloat();
			result = PurchaseOrderProperty.CreateFromDynamic(eventProperty, result, order);

			// Bypasses the setter, so no notifications fire for the loaded value.
			result._ValueFloat = eventProperty.ValueFloat;

			return result;
		}

		#endregion

	}
}
