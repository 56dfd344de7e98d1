/*
 * Boolean variant of a purchase quote property, stored in the ValueBool column under discriminator
 * 4. Value is a plain alias of ValueBool, so writes through either one go through the same
 * notifying setter. Cloning goes through the copy constructor, and CreateFromDynamic fills the
 * shared fields first and then ValueBool.
 */
#pragma warning disable 1591


using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities {
	[Serializable]
	public class PurchaseQuotePropertyBool : PurchaseQuoteProperty, IDataProperty<bool> {

		[NonSerialized]
		public static int PurchaseQuotePropertyBool_TypeId = 4;

		#region Fields

		private bool _ValueBool;
		#endregion Fields

		#region Poco-home entity services

		// Entity services used by poco navigation and load and forcechanges


		public PurchaseQuotePropertyBool() {
			// Runs after the base constructor has set 6 and replaces it through the field, because
			// the Type setter would throw.
			_Type = 4;
		}

		public PurchaseQuotePropertyBool( ILazyLoader lazyLoader, ILoadInvoker loadInvoker ) : this() {
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		#endregion Poco-home entity services
		#region Properties

		#region ValueBool Property

		[Mapped, Column("ValueBool")]
		public bool ValueBool {
			get {
				return _ValueBool;
			}
			set {
				if ( _ValueBool != value ) {
					SendPropertyChanging();
					_ValueBool = value;
					SendPropertyChanged("ValueBool");
					( this as IEntityServices ).ForceDetectChanges();
				}
			}
		}

		#endregion ValueBool Property

		#endregion Properties

		/// <summary>
		/// Goes through the setters, but since no listeners or services are attached yet, their
		/// events and change detection do nothing.
		/// </summary>
		public PurchaseQuotePropertyBool(string name, bool value) : this() {
			Name = name;
			Value = value;
		}

		public PurchaseQuotePropertyBool(PurchaseQuotePropertyBool other) : this() {
			CopyEntity(other);
		}

		public bool Value {
			get => ValueBool;
			set => ValueBool = value;
		}

		#region Clone

		public override PurchaseQuoteProperty Clone() => new PurchaseQuotePropertyBool(this);
		#endregion Clone


		public static PurchaseQuoteProperty CreateFromDynamic(dynamic eventProperty) {
			PurchaseQuotePropertyBool prop = new PurchaseQuotePropertyBool();
			// Bound at runtime because the argument is dynamic; the two-argument overload is the
			// base helper, and its result is converted back to this type.
			prop = CreateFromDynamic(eventProperty, prop);
			prop._ValueBool = eventProperty.ValueBool;
			return prop;
		}
	}
}
#pragma warning restore 1591
