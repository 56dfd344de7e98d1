/*
 * An Entity Framework Core entity that links a tax code to an optional account. TaxCodeId is both
 * the primary key and the foreign key to TaxCode, and AccountRecordId is a nullable foreign key to
 * Account. Public setters raise PropertyChanging and PropertyChanged only when the value differs,
 * then ask the injected change detector to run. The navigation setters also update the other side
 * of the relationship and copy the related entity's RealId into the key field. Services arrive
 * through the constructor or SetServices and are dropped by ClearServices. When a service is
 * absent, lazy loading and forced detection silently do nothing.
 */
#pragma warning disable 1591
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	#region TaxCodeCollectedAccount

	/// <summary>
	/// Entity class which represents the entity 'TaxCodeCollectedAccount'.<br/><br/>
	/// </summary>
	[global::System.Serializable]
	[global::System.ComponentModel.DataAnnotations.Schema.Table("TaxCodeCollectedAccount")]
	public partial class TaxCodeCollectedAccount : global::VALNEVIK.Huxley.BusinessLayer.Core.BusinessObject, global::VALNEVIK.Huxley.Utilities.Context.IBusinessEntity, global::VALNEVIK.Huxley.Utilities.Context.IEntity, global::System.ComponentModel.INotifyPropertyChanging, global::System.ComponentModel.INotifyPropertyChanged, global::VALNEVIK.Huxley.Utilities.Context.IEntityServices, global::VALNEVIK.Huxley.Services.API.Entities.ISAPITaxCodeCollectedAccount, global::VALNEVIK.Huxley.API.Entities.IIntTaxCodeCollectedAccount, global::VALNEVIK.Huxley.API.Entities.ITaxCodeCollectedAccount, global::VALNEVIK.Huxley.API.Core.IBusinessObject, global::VALNEVIK.Huxley.API.Core.IDomainObject, global::System.IEquatable<global::VALNEVIK.Huxley.API.Core.IDomainObject>, global::VALNEVIK.Huxley.API.Core.INotifyObjectPropertyChanged, global::VALNEVIK.Huxley.API.Core.IEntity, global::VALNEVIK.Huxley.API.Core.IRowVersion, global::VALNEVIK.Huxley.API.Core.ICloneable<global::VALNEVIK.Huxley.Services.API.Entities.ISAPITaxCodeCollectedAccount>
	{
		#region Class Member Declarations

		/// <summary>
		/// Serves as the key, the TaxCode foreign key, Id and RealId at once, so anything that
		/// writes it changes this entity's identity.
		/// </summary>
		private int _TaxCodeId;
		private int? _AccountRecordId;
		/// <summary>
		/// Marked as a Timestamp concurrency token. The setter compares array references rather
		/// than contents, so assigning a new array with equal bytes still counts as a change.
		/// </summary>
		private byte[] _ChangeCtr;
		private global::VALNEVIK.Huxley.BusinessLayer.Entities.Account _Account;
		private global::VALNEVIK.Huxley.BusinessLayer.Entities.TaxCode _TaxCode;

		/// <summary>
		/// These services are not serialized, so after deserialization they stay null until
		/// SetServices fills them.
		/// </summary>
		[global::System.NonSerialized]
		protected global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
		[global::System.NonSerialized]
		protected global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker _LoadInvoker;
		[global::System.NonSerialized]
		protected global::VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges _ForceDetectChanges;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="TaxCodeCollectedAccount"/> class.
		/// </summary>
		public TaxCodeCollectedAccount()
		{
			this._Account = null;
			this._TaxCode = null;
		}

		/// <summary>
		/// Supplies the lazy loader and load invoker up front. The change detector stays null until
		/// SetServices is called.
		/// </summary>
		public TaxCodeCollectedAccount(global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TaxCodeCollectedAccount"/> class as a copy of another instance.
		/// </summary>
		/// <param name="source">The instance to copy.</param>
		protected TaxCodeCollectedAccount(TaxCodeCollectedAccount source) : this()
		{
			// Runs after the parameterless constructor, so both navigation fields start out null
			// before the copy.
			CopyEntity(source);
		}

		#endregion

		#region Class Property Declarations

		/// <summary>
		/// Gets or sets the value for property 'TaxCodeId'.<br/><br/>
		/// </summary>
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Key()]
		[global::System.ComponentModel.DataAnnotations.Schema.DatabaseGenerated(global::System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("TaxCodeId")]
		public int TaxCodeId
		{
			get
			{
				return _TaxCodeId;
			}
			set
			{
				// Assigning the current value again raises no events and triggers no change
				// detection.
				if (_TaxCodeId != value)
				{
					SendPropertyChanging();
					_TaxCodeId = value;
					SendPropertyChanged("TaxCodeId");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		/// <summary>
		/// Gets or sets the value for property 'AccountRecordId'.<br/><br/>
		/// </summary>
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("AccountRecordId")]
		public int? AccountRecordId
		{
			get
			{
				return _AccountRecordId;
			}
			set
			{
				if (_AccountRecordId != value)
				{
					SendPropertyChanging();
					_AccountRecordId = value;
					SendPropertyChanged("AccountRecordId");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		/// <summary>
		/// Gets or sets the value for property 'ChangeCtr'.<br/><br/>
		/// </summary>
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Timestamp()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get
			{
				return _ChangeCtr;
			}
			set
			{
				if (_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		/// <summary>
		/// Gets or sets the value for property 'Account'.<br/><br/>
		/// </summary>
		[MappedAttribute()]
		public global::VALNEVIK.Huxley.BusinessLayer.Entities.Account Account
		{
			get
			{
				// Both services run on every read. With neither one set, the getter just returns
				// the field, which may be null even when a related row exists.
				if (this._LazyLoader != null)
				{
					this._LazyLoader.Load(this, "Account");
				}
				if (this._LoadInvoker != null)
				{
					// Runs after the lazy load, so the invoker receives the account that was just
					// loaded, if there is one.
					this._LoadInvoker.Invoke(_Account);
				}
				return _Account;
			}
			set
			{
				global::VALNEVIK.Huxley.BusinessLayer.Entities.Account oldValue = _Account;
				// This is reference inequality, so a different instance of the same account still
				// counts as a change.
				if (oldValue != value)
				{
					SendPropertyChanging();

					if (oldValue != null)
					{
						// Clear existing reference.
						_Account = null;
						// The old account drops this entity from its collection before the new
						// account adds it, so both sides end up agreeing.
						oldValue.TaxCodeCollectedAccount.Remove(this);
					}
					_Account = value;
					if (value != null)
					{
						value.TaxCodeCollectedAccount.Add(this);
						// Written to the field directly, so no separate AccountRecordId event is
						// raised. For example, an account whose RealId is 42 leaves
						// AccountRecordId at 42, and only "Account" is announced.
						_AccountRecordId = ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
					}
					else
					{
						// Clearing the navigation also clears the foreign key, so the row no
						// longer points at any account.
						_AccountRecordId = null;
					}
					SendPropertyChanged("Account");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		/// <summary>
		/// Gets or sets the value for property 'TaxCode'.<br/><br/>
		/// </summary>
		[MappedAttribute()]
		public global::VALNEVIK.Huxley.BusinessLayer.Entities.TaxCode TaxCode
		{
			get
			{
				if (this._LazyLoader != null)
				{
					this._LazyLoader.Load(this, "TaxCode");
				}
				if (this._LoadInvoker != null)
				{
					this._LoadInvoker.Invoke(_TaxCode);
				}
				return _TaxCode;
			}
			set
			{
				global::VALNEVIK.Huxley.BusinessLayer.Entities.TaxCode oldValue = _TaxCode;
				if (oldValue != value)
				{
					SendPropertyChanging();

					if (oldValue != null)
					{
						// Clear existing reference.
						_TaxCode = null;
						// The tax code side holds a single reference rather than a collection, so
						// the old tax code is simply detached.
						oldValue.TaxCodeCollectedAccount = null;
					}
					_TaxCode = value;
					if (value != null)
					{
						value.TaxCodeCollectedAccount = this;
						// Because TaxCodeId is also this entity's key, assigning a different tax
						// code changes Id. Assigning null resets it to 0 on the next branch.
						_TaxCodeId = ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
					}
					else
					{
						_TaxCodeId = default(int);
					}
					SendPropertyChanged("TaxCode");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		/// <summary>
		/// Returns the key so that related entities can copy it into their own foreign keys.
		/// </summary>
		int global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.RealId
		{
			get
			{
				return _TaxCodeId;
			}
		}

		#endregion

		#region Event Declarations

		[field: global::System.NonSerialized]
		public event global::System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
		[field: global::System.NonSerialized]
		public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region Event Invokers

		/// <summary>
		/// Raises the <see cref="PropertyChanging"/>-event.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if (this.PropertyChanging != null)
			{
				// Every changing event shares one static argument object whose property name is
				// empty, so listeners cannot tell which property is about to change.
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		/// <summary>
		/// Raises the <see cref="PropertyChanged"/>-event.
		/// </summary>
		/// <param name="propertyName">The name of the property that changed.</param>
		protected virtual void SendPropertyChanged(string propertyName)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion

		#region IEntityServices Implementation

		/// <summary>
		/// Only services that are still null are replaced, and a factory is not called at all when
		/// its service is already set. Services injected through the constructor therefore survive
		/// this call.
		/// </summary>
		void global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.SetServices(global::System.Func<global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, global::System.Func<global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker> loadInvoker, global::System.Func<global::VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges> forceDetectChanges)
		{
			if (this._LazyLoader == null)
			{
				_LazyLoader = lazyLoader();
			}
			if (this._LoadInvoker == null)
			{
				_LoadInvoker = loadInvoker();
			}
			if (this._ForceDetectChanges == null)
			{
				_ForceDetectChanges = forceDetectChanges();
			}
		}

		/// <summary>
		/// After this call, navigation getters stop lazy loading and setters no longer force change
		/// detection.
		/// </summary>
		void global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.ClearServices()
		{
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}

		/// <summary>
		/// Called by every setter after PropertyChanged. Without a detector, changes are only
		/// noticed through the events.
		/// </summary>
		void global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.ForceDetectChanges()
		{
			if (_ForceDetectChanges != null)
			{
				_ForceDetectChanges.ForceDetectChanges();
			}
		}

		void global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.ResetEntityId()
		{
			// Zeroes the key without raising events or forcing detection.
			_TaxCodeId = default(int);
		}

		#endregion

		#region Custom Methods

		/// <summary>
		/// Gets or sets the value for reference 'Account'.<br/><br/>
		/// </summary>
		[global::System.ComponentModel.DataAnnotations.Schema.NotMapped()]
		global::VALNEVIK.Huxley.API.Entities.IAccount global::VALNEVIK.Huxley.API.Entities.IIntTaxCodeCollectedAccount.Account
		{
			get { return this.Account; }
			set
			{
				// The explicit cast throws InvalidCastException if the value is an IAccount that
				// is not this layer's Account. A null value passes through and clears the account.
				if (this.Account != value)
				{
					this.Account = (global::VALNEVIK.Huxley.BusinessLayer.Entities.Account)value;
				}
			}
		}
		/// <summary>
		/// Access to the the element 'AccountId'.<br/><br/>
		/// </summary>
		[global::System.ComponentModel.DataAnnotations.Schema.NotMapped()]
		int? global::VALNEVIK.Huxley.API.Entities.ITaxCodeCollectedAccount.AccountId
		{
			// Reads and writes the foreign key field directly, which raises no events, forces no
			// detection and leaves the Account navigation untouched.
			get { return _AccountRecordId; }
			set { _AccountRecordId = value; }
		}
		/// <summary>
		/// Gets the identifier of this entity.
		/// </summary>
		public override int Id
		{
			get { return _TaxCodeId; }
		}

		/// <summary>
		/// Returns the current instance as a <see cref="global::VALNEVIK.Huxley.Services.API.Entities.ISAPITaxCodeCollectedAccount"/>.
		/// </summary>
		/// <returns>Reference to this instance as a <see cref="global::VALNEVIK.Huxley.Services.API.Entities.ISAPITaxCodeCollectedAccount"/>.</returns>
		public virtual global::VALNEVIK.Huxley.Services.API.Entities.ISAPITaxCodeCollectedAccount Clone()
		{
			// Builds the copy through the protected copy constructor.
			return new TaxCodeCollectedAccount(this);
		}

		/// <summary>
		/// Access to the the collection element 'TaxCodeId'.<br/><br/>
		/// </summary>
		[global::System.ComponentModel.DataAnnotations.Schema.NotMapped()]
		int global::VALNEVIK.Huxley.Services.API.Entities.ISAPITaxCodeCollectedAccount.TaxCodeId
		{
			get { return _TaxCodeId; }
			// Writes the key field directly, so the TaxCode navigation and any listeners are not
			// informed.
			set { _TaxCodeId = value; }
		}
		/// <summary>
		/// Gets or sets the value for reference collection 'TaxCode'/'TaxCode'.<br/><br/>
		/// </summary>
		[global::System.ComponentModel.DataAnnotations.Schema.NotMapped()]
		global::VALNEVIK.Huxley.API.Entities.ITaxCode global::VALNEVIK.Huxley.Services.API.Entities.ISAPITaxCodeCollectedAccount.TaxCode
		{
			get { return this.TaxCode; }
			set
			{
				if (this.TaxCode != value)
				{
					// The same cast rule applies here: a non-null ITaxCode that is not this
					// layer's TaxCode throws.
					this.TaxCode = (global::VALNEVIK.Huxley.BusinessLayer.Entities.TaxCode)value;
				}
			}
		}
		/// <summary>
		/// Reads members with prefixed names from a dynamic row. A missing member fails at run time
		/// with a binder error, and a null TaxCode record id cannot convert to int. The result has
		/// no services, raises no events and has null navigations.
		/// </summary>
		public static TaxCodeCollectedAccount CreateFromDynamic(dynamic taxCodeCollectedAcct)
		{
			var retVal = new TaxCodeCollectedAccount();

			retVal._ChangeCtr = taxCodeCollectedAcct.TaxCodeCollectedAccountChangeCtr;
			
			retVal._AccountRecordId = taxCodeCollectedAcct.TaxCodeCollectedAccountAccountRecordId;
			
			retVal._TaxCodeId = taxCodeCollectedAcct.TaxCodeCollectedAccountTaxCodeRecordId;
			

			return retVal;
		}
		/// <summary>
		/// A single shared instance is reused for every PropertyChanging event so that no
		/// allocation happens per call.
		/// </summary>
		private static global::System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new global::System.ComponentModel.PropertyChangingEventArgs(string.Empty);

		#endregion
	}

	#endregion

}
