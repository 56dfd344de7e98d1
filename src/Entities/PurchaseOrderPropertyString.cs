/*
 * Holds a purchase-order property with a string value, type code 2, mapped to the ValueString
 * column with a 255-character length annotation. Value forwards to ValueString, whose setter acts
 * only on a change, raising changing and changed notifications and forcing change detection. Clone
 * uses the copy constructor, and CreateFromDynamic fills shared fields through the base, then
 * writes the backing field directly.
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
	public class PurchaseOrderPropertyString : PurchaseOrderProperty, IDataProperty<string>
	{
		/// <summary>
		/// Default constructor. Use this constructor to mark this instance as New (status).
		/// </summary>
		public PurchaseOrderPropertyString()
		: base()
		{
			// Must match PurchaseOrderPropertyString_TypeId, which also holds 2.
			this._Type = 2;
		}

		/// <summary>
		/// Default constructor with context. Use this constructor to mark this instance as New (status).
		/// </summary>
		public PurchaseOrderPropertyString(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}

		private string _ValueString;
		[MappedAttribute]
		[StringLength(255)]
		[Column("ValueString")]
		public string ValueString
		{
			get { return this._ValueString; }
			set
			{
				// String != compares contents, so assigning an equal string held in a different
				// instance is skipped. Null to null is also skipped, but null to empty counts as a
				// change.
				if (this._ValueString != value)
				{
					SendPropertyChanging();
					this._ValueString = value;
					SendPropertyChanged("ValueString");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		public PurchaseOrderPropertyString(string name, string value)
			: this()
		{
			this.Name = name;
			Value = value;
		}

		public PurchaseOrderPropertyString(PurchaseOrderPropertyString other)
		: this()
		{
			this.CopyEntity(other);
		}

		#region IDataProperty<String> Members

		public string Value
		{
			get { return ValueString; }
			set { ValueString = value; }
		}

		#endregion

		public override PurchaseOrderProperty Clone()
		{
			return new PurchaseOrderPropertyString(this);
		}

		#region Static methods

		[NonSerialized]
		public static int PurchaseOrderPropertyString_TypeId = 2;

		public static PurchaseOrderProperty CreateFromDynamic(dynamic eventProperty, PurchaseOrder order)
		{
			PurchaseOrderPropertyString result = new PurchaseOrderPropertyString();
			result = PurchaseOrderProperty.CreateFromDynamic(eventProperty, result, order);

			// Skips the setter, so no notifications fire and the length annotation is not checked
			// here.
			result._ValueString = eventProperty.ValueString;

			return result;
		}

		#endregion

	}
}
