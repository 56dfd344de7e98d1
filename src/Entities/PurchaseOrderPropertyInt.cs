/*
 * Holds a purchase-order property with an int value, type code 1, mapped to the ValueInt column.
 * Value forwards to ValueInt, whose setter ignores equal values and otherwise raises changing and
 * changed notifications around the store, then forces change detection. Clone copies through the
 * copy constructor, and CreateFromDynamic lets the base fill shared fields, then writes the
 * backing field directly.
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
	public class PurchaseOrderPropertyInt : PurchaseOrderProperty, IDataProperty<int>
	{
		/// <summary>
		/// Default constructor. Use this constructor to mark this instance as New (status).
		/// </summary>
		public PurchaseOrderPropertyInt()
		: base()
		{
			// Must match PurchaseOrderPropertyInt_TypeId, which also holds 1.
			this._Type = 1;
		}

		/// <summary>
		/// Default constructor with context. Use this constructor to mark this instance as New (status).
		/// </summary>
		public PurchaseOrderPropertyInt(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}

		private int _ValueInt;
		[MappedAttribute]
		[Column("ValueInt")]
		public int ValueInt
		{
			get { return this._ValueInt; }
			set
			{
				if (this._ValueInt != value)
				{
					// Changing fires before the store and changed fires after it, so listeners see
					// the old value first and then the new one.
					SendPropertyChanging();
					this._ValueInt = value;
					SendPropertyChanged("ValueInt");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		public PurchaseOrderPropertyInt(string name, int value)
			: this()
		{
			this.Name = name;
			// Assigning through Value runs the setter, so a nonzero value raises notifications
			// during construction, while zero equals the default and raises none.
			Value = value;
		}

		public PurchaseOrderPropertyInt(PurchaseOrderPropertyInt other)
		: this()
		{
			this.CopyEntity(other);
		}

		#region IDataProperty<Int32> Members

		public int Value
		{
			get { return ValueInt; }
			set { ValueInt = value; }
		}

		#endregion

		public override PurchaseOrderProperty Clone()
		{
			return new PurchaseOrderPropertyInt(this);
		}

		#region Static methods

		[NonSerialized]
		public static int PurchaseOrderPropertyInt_TypeId = 1;

		public static PurchaseOrderProperty CreateFromDynamic(dynamic eventProperty, PurchaseOrder order)
		{
			PurchaseOrderPropertyInt result = new PurchaseOrderPropertyInt();
			result = PurchaseOrderProperty.CreateFromDynamic(eventProperty, result, order);

			result._ValueInt = eventProperty.ValueInt;

			return result;
		}

		#endregion

	}
}
