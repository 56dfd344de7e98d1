/*
 * Persists one named property of a purchase quote as a row in a table that several value kinds
 * share, with the Type column choosing the kind. Each mapped setter skips equal values. Otherwise
 * it raises PropertyChanging, writes the field, raises PropertyChanged and asks the change
 * detector supplied by the context to rescan. The context hands in the lazy-loading and
 * change-detection services through SetServices and removes them with ClearServices, and until
 * then those calls do nothing. The PurchaseQuote reference keeps the parent's collection and the
 * foreign key in step, and the static factory picks a typed subclass from the runtime type of a
 * PropertyObject's value.
 */
#pragma warning disable 1591


using System;
using System.Collections.Generic;
using System.ComponentModel;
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
	[Table("PurchaseQuoteProperty")]
	public class PurchaseQuoteProperty : DatabaseEntityBase, IBusinessEntity, VALNEVIK.Huxley.Utilities.Context.IEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ICloneable<PurchaseQuoteProperty>, IDataPropertyBase, ICloneable<IDataPropertyBase>  {

		/// <summary>
		/// Discriminator values of this hierarchy; the base constructor assigns 6 and the bool
		/// subclass assigns 4.
		/// </summary>
		[NonSerialized]
		public static IEnumerable<int> PurchaseQuoteProperty_TypeIds = new List<int>{1,2,3,4,5,6};

		#region Fields

		/// <summary>
		/// CreateFromDynamic and ResetEntityId write these backing fields directly, which skips the
		/// setters' notifications and change detection.
		/// </summary>
		protected int _RecordID; private byte[] _ChangeCtr; protected int _Type; private int _PurchaseQuoteId; private string _Name; private Int64? _ValueLong; private PurchaseQuote _PurchaseQuote;
		#endregion Fields

		#region Poco-home entity services

		// Entity services used by poco navigation and load and forcechanges

		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;

		/// <summary>
		/// Sets the discriminator to 6; subclass constructors chain here and then overwrite _Type
		/// through the field, because the Type setter refuses any change.
		/// </summary>
		public PurchaseQuoteProperty() {
			_PurchaseQuote = default;
			_Type = 6;
		}

		/// <summary>
		/// The loaders passed here are kept by SetServices later, since it only fills services that
		/// are still unset; the change detector stays unset until SetServices runs.
		/// </summary>
		public PurchaseQuoteProperty( ILazyLoader lazyLoader, ILoadInvoker loadInvoker ) : this() {
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		#endregion Poco-home entity services
		#region Properties

		#region RecordID Property

		[Mapped, Key, Column("RecordID")]
		public int RecordID {
			get {
				return _RecordID;
			}
			set {
				if ( _RecordID != value ) {
					SendPropertyChanging();
					_RecordID = value;
					SendPropertyChanged("RecordID");
					( this as IEntityServices ).ForceDetectChanges();
				}
			}
		}

		#endregion RecordID Property
		#region ChangeCtr Property

		[Mapped, Timestamp, Column("ChangeCtr")]
		public byte[] ChangeCtr {
			get {
				return _ChangeCtr;
			}
			set {
				// Compares array references, not contents, so assigning a new array with the same
				// bytes still raises both events and change detection.
				if ( _ChangeCtr != value ) {
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					( this as IEntityServices ).ForceDetectChanges();
				}
			}
		}

		#endregion ChangeCtr Property
		#region Type Property

		[Mapped, Column("Type")]
		public int Type {
			get {
				return _Type;
			}
			set {
				// Works only as a guard: assigning the current value does nothing and any other
				// value throws, so this property cannot change the discriminator fixed by the
				// constructor.
				if ( _Type != value ) {
					throw new HuxleyDataException(ExceptionCodes.Framework_EntityDiscriminatorError,"Invalid Discriminator Value", value);
				}
			}
		}

		#endregion Type Property
		#region PurchaseQuoteId Property

		[Mapped, Column("PurchaseQuoteId")]
		public int PurchaseQuoteId {
			get {
				return _PurchaseQuoteId;
			}
			set {
				if ( _PurchaseQuoteId != value ) {
					SendPropertyChanging();
					_PurchaseQuoteId = value;
					SendPropertyChanged("PurchaseQuoteId");
					( this as IEntityServices ).ForceDetectChanges();
				}
			}
		}

		#endregion PurchaseQuoteId Property
		#region Name Property

		[Mapped, StringLength(255), Column("Name")]
		public string Name {
			get {
				return _Name;
			}
			set {
				if ( _Name != value ) {
					SendPropertyChanging();
					_Name = value;
					SendPropertyChanged("Name");
					( this as IEntityServices ).ForceDetectChanges();
				}
			}
		}

		#endregion Name Property
		#region ValueLong Property

		[Mapped, Column("ValueLong")]
		public Int64? ValueLong {
			get {
				return _ValueLong;
			}
			set {
				var old = _ValueLong;
				var @new = value;
				// Lifted nullable equality: null against null counts as unchanged, while null
				// against 5 counts as a change.
				if ( !(old == @new)) {
					SendPropertyChanging();
					_ValueLong = value;
					SendPropertyChanged("ValueLong");
					( this as IEntityServices ).ForceDetectChanges();
				}
			}
		}

		#endregion ValueLong Property
		#region PurchaseQuote Reference

		[Mapped]
		public PurchaseQuote PurchaseQuote {
			get {
				// The lazy loader may fill _PurchaseQuote first, and the invoker then gets
				// whatever the field holds, which may still be null; both calls are skipped while
				// services are unset.
				_LazyLoader?.Load(this, "PurchaseQuote");
				_LoadInvoker?.Invoke(_PurchaseQuote); // If object requested is null, load it
				return _PurchaseQuote;
			}
			set {
				var current = _PurchaseQuote;
				if ( !ReferenceEquals(current,value)) {
					SendPropertyChanging();
					if ( current != null ) {
						// Clears the field before removing this entity from the old parent's
						// collection, so that during the removal it no longer points at the old
						// parent.
						_PurchaseQuote = null;
						current.PurchaseQuoteProperty.Remove(this);
					} 
					_PurchaseQuote = value;
					if ( value != null ) {
						value.PurchaseQuoteProperty.Add(this);
						// Keeps the foreign key matched to the new parent without raising
						// PurchaseQuoteId notifications; for example, a parent whose RealId is 42
						// sets PurchaseQuoteId to 42, and a null parent resets it to 0.
						_PurchaseQuoteId = (value as IEntityServices).RealId;
					} else {
						_PurchaseQuoteId = 0;
					}
					SendPropertyChanged("PurchaseQuote");
					( this as IEntityServices ).ForceDetectChanges();
				}
			}
		}
		#endregion PurchaseQuote Reference

		#endregion Properties

		#region IEntityServices

		int IEntityServices.RealId {
			get {
				return RecordID;
			}
		}

		#endregion IEntityServices

		#region INotifyPropertyChanged

		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// One shared instance with an empty property name, so PropertyChanging listeners are not
		/// told which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		protected virtual void SendPropertyChanging() {
			PropertyChanging?.Invoke( this, emptyChangingEventArgs );
		}

		protected virtual void SendPropertyChanged(String propertyName) {
			PropertyChanged?.Invoke( this, new PropertyChangedEventArgs(propertyName) );
		}
		#endregion INotifyPropertyChanged

		#region IEntityServices
		// This interface is in Huxley.Utilities.Context. 
		// These are the functions which needed to be called by the context to set up performance
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			// Each factory is invoked only when its service is still unset, so services from the
			// constructor or an earlier call are kept; ClearServices must run first to replace
			// them.
			if (_LazyLoader == default) {
				_LazyLoader = lazyLoader();
			}

			if (_LoadInvoker == default) {
				_LoadInvoker = loadInvoker();
			}

			if (_ForceDetectChanges == default) {
				_ForceDetectChanges = forceDetectChanges();
			}
		}

		void IEntityServices.ClearServices()
		{
			_LazyLoader = default;
			_LoadInvoker = default;
			_ForceDetectChanges = default;
		}

		void IEntityServices.ForceDetectChanges()
		{
			// Does nothing until SetServices supplies a detector, so setters on a detached entity
			// only raise their events.
			_ForceDetectChanges?.ForceDetectChanges();
		}

		void IEntityServices.ResetEntityId()
		{
			// Writes the field directly, so no events fire and no change detection runs.
			_RecordID = 0;
		}

		/// <summary>
		/// Forwards to the virtual Clone, so the result comes from the subclass override.
		/// </summary>
		IDataPropertyBase ICloneable<IDataPropertyBase>.Clone() => Clone();
		#endregion IEntityServices
		#region Clone

		/// <summary>
		/// Subclasses override this, and calling it on an instance of the base type throws.
		/// </summary>
		public virtual PurchaseQuoteProperty Clone() => throw new InvalidOperationException("Don't call this base version!");
		#endregion Clone

		public static PurchaseQuoteProperty CreatePurchaseQuoteProperty(string name, PropertyObject prop) {
			// Returns null for an empty name, a missing PropertyObject or a null value.
			if ( string.IsNullOrEmpty(name) || prop == default(PropertyObject) || prop.Value == default ) return null;
			// Matches the exact runtime type, so a long or float value matches none of these
			// checks and falls through to null.
			if ( prop.Value.GetType() == typeof(int) ) return new PurchaseQuotePropertyInt(name, prop.ToInt());
			if ( prop.Value.GetType() == typeof(bool) ) return new PurchaseQuotePropertyBool(name, prop.ToBool());
			if ( prop.Value.GetType() == typeof(string) ) return new PurchaseQuotePropertyString(name, prop.ToString());
			if ( prop.Value.GetType() == typeof(double) ) return new PurchaseQuotePropertyFloat(name, prop.ToDouble());
			if ( prop.Value.GetType() == typeof(DateTime) ) return new PurchaseQuotePropertyDateTime(name, prop.ToDateTime());

			return null;
		}


		/// <summary>
		/// Converts through ToPropertyObject, which lets an entity be passed where a PropertyObject
		/// is expected.
		/// </summary>
		public static implicit operator PropertyObject( PurchaseQuoteProperty value ) => value.ToPropertyObject();

		/// <summary>
		/// Copies the shared columns from a dynamic source straight into fields, with member access
		/// bound at runtime; no events or change detection fire, and writing _Type directly skips
		/// the discriminator guard.
		/// </summary>
		protected static PurchaseQuoteProperty CreateFromDynamic(dynamic eventProperty, PurchaseQuoteProperty prop) {
			prop._PurchaseQuoteId = eventProperty.PurchaseQuoteId;
			prop._ChangeCtr = eventProperty.ChangeCtr;
			prop._Name = eventProperty.Name;
			prop._RecordID = eventProperty.RecordID;
			prop._Type = eventProperty.Type;
			return prop;
		}
	}
}
#pragma warning restore 1591
