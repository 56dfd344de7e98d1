namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;

	using Microsoft.EntityFrameworkCore;
	using Microsoft.EntityFrameworkCore.Infrastructure;

	using VALNEVIK.Huxley.Utilities;
	using VALNEVIK.Huxley.Utilities.Collections;
	using VALNEVIK.Huxley.Utilities.Context;
	using VALNEVIK.Huxley.BusinessLayer.Core;
	using VALNEVIK.Huxley.API.Core;

	/// <summary>
	/// Represents an entity in the database table <b>'Address'</b>.<br />
	/// </summary>
	[System.Serializable]
	[Table("Address")]
	public class Address: DatabaseEntityBase, IBusinessEntity, VALNEVIK.Huxley.Utilities.Context.IEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ICloneable<Address>
	{
		private int _RecordID;
		private byte[] _ChangeCtr;
		private string _Street;
		private string _City;
		private string _State;
		private string _PostalCode;
		private string _Country;
		private string _Phone01;
		private string _Phone02;
		private string _Phone03;
		private string _Fax;
		private string _Email;
		private string _CCEmail;
		private string _WebAddress;
		private string _ContactName;
		private string _Salutation;
		private ICollection<CardAddress> _CardAddress;
		private ICollection<Location> _Location;
		
		/// <summary>
		/// The services are not serialized. After deserialization they are null until SetServices
		/// runs, and until then navigation getters do no loading and setters do no forced change
		/// detection.
		/// </summary>
		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;
		
		/// <summary>
		/// Creates a new <see cref="Address" /> instance.
		/// </summary>
		public Address()
		{
			// The attach and detach callbacks point each added or removed CardAddress back at this
			// Address. This keeps both sides of the relationship in step without the caller
			// setting entity.Address.
			_CardAddress = new NotifyingHashSet<CardAddress>(this, attach_CardAddress, detach_CardAddress);
			_Location = new NotifyingHashSet<Location>(this, attach_Location, detach_Location);
		}

		/// <summary>
		/// Creates a new <see cref="Address" /> instance.
		/// </summary>
		public Address(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		
		#region Properties

		/// <summary>
		/// Represents the model property for the field <b>[RecordID] INTEGER NOT NULL</b>.
		/// </summary>
		[MappedAttribute]
		[Key]
		[Column("RecordID")]
		public int RecordID
		{
			get
			{
				return _RecordID;
			}
			set
			{
				// Returning early on an equal value keeps reassignment from raising events or
				// forcing change detection. The order is changing event, then assignment, then
				// changed event, then detection, so listeners see the old value first.
				if (_RecordID != value)
				{
					// Every property setter follows the same order as RecordID. Keep it the same
					// when adding a property.
					SendPropertyChanging();
					_RecordID = value;
					SendPropertyChanged("RecordID");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Represents the model property for the field <b>[ChangeCtr] VARBINARY(8000) NOT NULL</b>.
		/// </summary>
		[MappedAttribute]
		[Timestamp]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get
			{
				return _ChangeCtr;
			}
			set
			{
				// This compares array references, not contents. A new array with the same bytes
				// still counts as a change and raises the events.
				if (_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Represents the model property for the field <b>[Street] VARCHAR(4000) NULL</b>.
		/// </summary>
		[MappedAttribute]
		[StringLength(4000)]
		[Column("Street")]
		public string Street
		{
			get
			{
				return _Street;
			}
			set
			{
				if (_Street != value)
				{
					SendPropertyChanging();
					_Street = value;
					SendPropertyChanged("Street");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Represents the model property for the field <b>[City] NVARCHAR(255) NULL</b>.
		/// </summary>
		[MappedAttribute]
		[StringLength(255)]
		[Column("City")]
		public string City
		{
			get
			{
				return _City;
			}
			set
			{
				if (_City != value)
				{
					SendPropertyChanging();
					_City = value;
					SendPropertyChanged("City");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Represents the model property for the field <b>[State] NVARCHAR(255) NULL</b>.
		/// </summary>
		[MappedAttribute]
		[StringLength(255)]
		[Column("State")]
		public string State
		{
			get
			{
				return _State;
			}
			set
			{
				if (_State != value)
				{
					SendPropertyChanging();
					_State = value;
					SendPropertyChanged("State");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Represents the model property for the field <b>[PostalCode] NVARCHAR(255) NULL</b>.
		/// </summary>
		[MappedAttribute]
		[StringLength(255)]
		[Column("PostalCode")]
		public string PostalCode
		{
			get
			{
				return _PostalCode;
			}
			set
			{
				if (_PostalCode != value)
				{
					SendPropertyChanging();
					_PostalCode = value;
					SendPropertyChanged("PostalCode");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Represents the model property for the field <b>[Country] NVARCHAR(255) NULL</b>.
		/// </summary>
		[MappedAttribute]
		[StringLength(255)]
		[Column("Country")]
		public string Country
		{
			get
			{
				return _Country;
			}
			set
			{
				if (_Country != value)
				{
					SendPropertyChanging();
					_Country = value;
					SendPropertyChanged("Country");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Represents the model property for the field <b>[Phone01] NVARCHAR(50) NULL</b>.
		/// </summary>
		[MappedAttribute]
		[StringLength(50)]
		[Column("Phone01")]
		public string Phone01
		{
			get
			{
				return _Phone01;
			}
			set
			{
				if (_Phone01 != value)
				{
					SendPropertyChanging();
					_Phone01 = value;
					SendPropertyChanged("Phone01");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Represents the model property for the field <b>[Phone02] NVARCHAR(50) NULL</b>.
		/// </summary>
		[MappedAttribute]
		[StringLength(50)]
		[Column("Phone02")]
		public string Phone02
		{
			get
			{
				return _Phone02;
			}
			set
			{
				if (_Phone02 != value)
				{
					SendPropertyChanging();
					_Phone02 = value;
					SendPropertyChanged("Phone02");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Represents the model property for the field <b>[Phone03] NVARCHAR(50) NULL</b>.
		/// </summary>
		[MappedAttribute]
		[StringLength(50)]
		[Column("Phone03")]
		public string Phone03
		{
			get
			{
				return _Phone03;
			}
			set
			{
				if (_Phone03 != value)
				{
					SendPropertyChanging();
					_Phone03 = value;
					SendPropertyChanged("Phone03");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Represents the model property for the field <b>[Fax] NVARCHAR(50) NULL</b>.
		/// </summary>
		[MappedAttribute]
		[StringLength(50)]
		[Column("Fax")]
		public string Fax
		{
			get
			{
				return _Fax;
			}
			set
			{
				if (_Fax != value)
				{
					SendPropertyChanging();
					_Fax = value;
					SendPropertyChanged("Fax");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Represents the model property for the field <b>[Email] VARCHAR(4000) NULL</b>.
		/// </summary>
		[MappedAttribute]
		[StringLength(4000)]
		[Column("Email")]
		public string Email
		{
			get
			{
				return _Email;
			}
			set
			{
				if (_Email != value)
				{
					SendPropertyChanging();
					_Email = value;
					SendPropertyChanged("Email");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Represents the model property for the field <b>[CCEmail] VARCHAR(4000) NULL</b>.
		/// </summary>
		[MappedAttribute]
		[StringLength(4000)]
		[Column("CCEmail")]
		public string CCEmail
		{
			get
			{
				return _CCEmail;
			}
			set
			{
				if (_CCEmail != value)
				{
					SendPropertyChanging();
					_CCEmail = value;
					SendPropertyChanged("CCEmail");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Represents the model property for the field <b>[WebAddress] VARCHAR(4000) NULL</b>.
		/// </summary>
		[MappedAttribute]
		[StringLength(4000)]
		[Column("WebAddress")]
		public string WebAddress
		{
			get
			{
				return _WebAddress;
			}
			set
			{
				if (_WebAddress != value)
				{
					SendPropertyChanging();
					_WebAddress = value;
					SendPropertyChanged("WebAddress");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Represents the model property for the field <b>[ContactName] NVARCHAR(255) NULL</b>.
		/// </summary>
		[MappedAttribute]
		[StringLength(255)]
		[Column("ContactName")]
		public string ContactName
		{
			get
			{
				return _ContactName;
			}
			set
			{
				if (_ContactName != value)
				{
					SendPropertyChanging();
					_ContactName = value;
					SendPropertyChanged("ContactName");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Represents the model property for the field <b>[Salutation] NVARCHAR(255) NULL</b>.
		/// </summary>
		[MappedAttribute]
		[StringLength(255)]
		[Column("Salutation")]
		public string Salutation
		{
			get
			{
				return _Salutation;
			}
			set
			{
				if (_Salutation != value)
				{
					SendPropertyChanging();
					_Salutation = value;
					SendPropertyChanged("Salutation");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		
		/// <summary>
		/// Gets or sets the collection of  <see cref="CardAddress" />(s) associated with this <see cref="Address" />.
		/// </summary>
		[MappedAttribute]
		public ICollection<CardAddress> CardAddress
		{
			get
			{
				// The lazy loader has to fill the navigation before the field is read. Otherwise
				// the caller gets the empty set created in the constructor rather than the stored
				// rows.
				_LazyLoader?.Load(this, "CardAddress");

				// The load invoker runs after lazy loading, on whatever collection the field now
				// holds.
				_LoadInvoker?.Invoke(_CardAddress);

				return _CardAddress;
			}
			set
			{
				// The value is stored as given, even null. Only a NotifyingHashSet receives this
				// entity's services, so any other collection type never calls the attach and
				// detach callbacks.
				_CardAddress = value;

				(value as NotifyingHashSet<CardAddress>)?.InjectEntityServices(this);

				((IEntityServices)this).ForceDetectChanges();
			}
		}
		
		/// <summary>
		/// Gets or sets the collection of  <see cref="Location" />(s) associated with this <see cref="Address" />.
		/// </summary>
		[MappedAttribute]
		public ICollection<Location> Location
		{
			get
			{
				_LazyLoader?.Load(this, "Location");

				_LoadInvoker?.Invoke(_Location);

				return _Location;
			}
			set
			{
				_Location = value;

				(value as NotifyingHashSet<Location>)?.InjectEntityServices(this);

				((IEntityServices)this).ForceDetectChanges();
			}
		}
		#endregion


		#region Entity Collections

		/// <summary>
		/// Reads the field directly, so asking for the id never triggers lazy loading.
		/// </summary>
		int IEntityServices.RealId => _RecordID;
		
		#endregion

		#region PropertyChanging / PropertyChanged Events

		/// <summary>
		/// Occurs when a property value is changing.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;
		/// <summary>
		/// Occurs when a property value has changed.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// A single instance is shared by every changing notification, so listeners are never told
		/// which property is about to change. Only PropertyChanged carries a name.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		/// <summary>
		/// Notifies that a property is about to change.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if (PropertyChanging != null)
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		/// <summary>
		/// Notifies of a property change.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		private void attach_CardAddress(CardAddress entity)
		{
			SendPropertyChanging();
			// Raising PropertyChanging first warns listeners about this entity before the related
			// entity's Address is moved onto it.
			entity.Address = this;
		}
		private void detach_CardAddress(CardAddress entity)
		{
			SendPropertyChanging();
			// Detaching clears the back-reference. The related entity then has no Address until it
			// is attached elsewhere.
			entity.Address = null;
		}

		private void attach_Location(Location entity)
		{
			SendPropertyChanging();
			entity.Address = this;
		}
		private void detach_Location(Location entity)
		{
			SendPropertyChanging();
			entity.Address = null;
		}

		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			// Each factory runs only for a service that is still unset. Services passed to the
			// constructor, or set by an earlier call, are kept and not replaced.
			if (_LazyLoader == null)
			{
				_LazyLoader = lazyLoader();
			}
			if (_LoadInvoker == null)
			{
				_LoadInvoker = loadInvoker();
			}
			if (_ForceDetectChanges == null)
			{
				_ForceDetectChanges = forceDetectChanges();
			}
		}

		/// <summary>
		/// After clearing, getters return the fields without loading and setters skip forced change
		/// detection. The entity stays usable but is no longer tracked.
		/// </summary>
		void IEntityServices.ClearServices()
		{
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}

		void IEntityServices.ForceDetectChanges()
		{
			// Does nothing while no detection service is set, for example on a new instance built
			// with the parameterless constructor.
			_ForceDetectChanges?.ForceDetectChanges();
		}

		/// <summary>
		/// The field is written directly, so no change events fire and no change detection is
		/// forced.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			_RecordID = default(int);
		}
		#endregion


		#region Cloning

		#region Copy constructor
		/// <summary>
		/// Copy constructor.
		/// </summary>
		protected Address(Address source): this()
		{
			// Runs after this(), so the copy starts with its own fresh notifying sets before the
			// source is copied in.
			CopyEntity(source);
		}
		#endregion

		#region ICloneable<Address> Members

		/// <summary>
		/// Returns a clone of this object.
		/// </summary>
		public Address Clone()
		{
			// The clone is built with the copy constructor, not the constructor that takes
			// services, so it starts with no lazy loader or load invoker. Any loading it needs
			// depends on SetServices being called on it.
			return new Address(this);
		}

		#endregion
		#endregion


		#region Dynamic Factory

		/// <summary>
		/// Fields are assigned directly, so building from a row raises no change events and forces
		/// no change detection. Services stay null and both collections stay empty. Every member
		/// name carries the "Address" prefix; a row lacking one fails at runtime in the dynamic
		/// binder, and a value of the wrong type fails at runtime too.
		/// </summary>
		internal static Address CreateFromDynamic(dynamic dynObj)
		{
			Address result = new Address();

			// An int field cannot take a null value from the row, so a null id fails at runtime.
			result._RecordID = dynObj.AddressRecordID;
			result._ChangeCtr = dynObj.AddressChangeCtr;
			result._Street = dynObj.AddressStreet;
			result._City = dynObj.AddressCity;
			result._State = dynObj.AddressState;
			result._PostalCode = dynObj.AddressPostalCode;
			result._Country = dynObj.AddressCountry;
			result._Phone01 = dynObj.AddressPhone01;
			result._Phone02 = dynObj.AddressPhone02;
			result._Phone03 = dynObj.AddressPhone03;
			result._Fax = dynObj.AddressFax;
			result._Email = dynObj.AddressEmail;
			result._CCEmail = dynObj.AddressCCEmail;
			result._WebAddress = dynObj.AddressWebAddress;
			result._ContactName = dynObj.AddressContactName;
			result._Salutation = dynObj.AddressSalutation;
			
			return result;
		}

		#endregion
	}
}
