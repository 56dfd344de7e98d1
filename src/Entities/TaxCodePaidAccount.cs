/*
 * Holds an optional Account for a single TaxCode, mapped to a table through EF Core annotations
 * and keyed by the tax code id, which the database does not generate. Each mapped setter raises
 * PropertyChanging, stores the value, raises PropertyChanged and then asks the injected
 * change-detection service to run. The navigation setters also update the other side of each
 * relationship and the matching foreign key field. Navigation getters run the lazy loader and load
 * invoker, when present, before returning the field. Services arrive through the constructor or
 * SetServices, and after ClearServices no loading or change detection happens.
 */
#pragma warning disable 1591

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// There are no comments for TaxCodePaidAccount in the schema.
	/// </summary>
	[global::System.Serializable]
	[global::System.ComponentModel.DataAnnotations.Schema.Table(@"TaxCodePaidAccount")]
	public class TaxCodePaidAccount : global::VALNEVIK.Huxley.BusinessLayer.Core.BusinessObject, 
		VALNEVIK.Huxley.Utilities.Context.IBusinessEntity,
		VALNEVIK.Huxley.Utilities.Context.IEntity,
		VALNEVIK.Huxley.Utilities.Context.IEntityServices,
		VALNEVIK.Huxley.Services.API.Entities.ISAPITaxCodePaidAccount,
		VALNEVIK.Huxley.API.Entities.IIntTaxCodePaidAccount,
		VALNEVIK.Huxley.API.Entities.ITaxCodePaidAccount,
		VALNEVIK.Huxley.API.Core.ICloneable<VALNEVIK.Huxley.Services.API.Entities.ISAPITaxCodePaidAccount>
	{
		/// <summary>
		/// Primary key, also returned by RealId and Id; a null TaxCode assignment and ResetEntityId
		/// both set it to 0.
		/// </summary>
		private int _TaxCodeId;
		/// <summary>
		/// Foreign key to Account; becomes null when Account is set to null, and is also written
		/// directly by the AccountId interface setter and CreateFromDynamic without raising events.
		/// </summary>
		private global::System.Nullable<int> _AccountRecordId;
		/// <summary>
		/// Marked as a timestamp, so EF Core treats it as a concurrency token.
		/// </summary>
		private byte[] _ChangeCtr;
		private global::VALNEVIK.Huxley.BusinessLayer.Entities.Account _Account;
		private global::VALNEVIK.Huxley.BusinessLayer.Entities.TaxCode _TaxCode;

		/// <summary>
		/// Not serialized; stays null until the constructor or SetServices supplies it, and null
		/// means the matching step is skipped.
		/// </summary>
		[global::System.NonSerialized]
		protected global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;

		[global::System.NonSerialized]
		protected global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker _LoadInvoker;

		[global::System.NonSerialized]
		protected global::VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges _ForceDetectChanges;

		/// <summary>
		/// One shared instance is reused for every PropertyChanging raise, so the changing event
		/// never carries the property name.
		/// </summary>
		private static global::System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new global::System.ComponentModel.PropertyChangingEventArgs(global::System.String.Empty);

		/// <summary>
		/// Constructs a new instance of the <see cref="global::VALNEVIK.Huxley.BusinessLayer.Entities.TaxCodePaidAccount" /> type.
		/// </summary>
		public TaxCodePaidAccount() 
			: base()
		{
			_Account = null;
			_TaxCode = null;
		}

		/// <summary>
		/// Constructs a new instance of the <see cref="Huxley.BusinessLayer.Entities.TaxCodePaidAccount" /> type.
		/// </summary>
		public TaxCodePaidAccount(global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
			: this()
		{
			// Services given here are kept, because SetServices only fills fields that are still
			// null.
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Key]
		[global::System.ComponentModel.DataAnnotations.Schema.DatabaseGenerated(global::System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column(@"TaxCodeId")]
		public int TaxCodeId
		{
			get
			{
				return _TaxCodeId;
			}
			set
			{
				// Equal values raise no events and trigger no change detection.
				if (_TaxCodeId != value)
				{
					SendPropertyChanging();
					_TaxCodeId = value;
					SendPropertyChanged("TaxCodeId");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column(@"AccountRecordId")]
		public global::System.Nullable<int> AccountRecordId
		{
			get
			{
				return _AccountRecordId;
			}
			set
			{
				// Nullable comparison: null to null counts as equal, while 5 to null counts as a
				// change.
				if (!(_AccountRecordId == value))
				{
					SendPropertyChanging();
					_AccountRecordId = value;
					SendPropertyChanged("AccountRecordId");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Timestamp]
		[global::System.ComponentModel.DataAnnotations.Schema.Column(@"ChangeCtr")]
		public byte[] ChangeCtr
		{
			get
			{
				return _ChangeCtr;
			}
			set
			{
				// Arrays are compared by reference, so a new array holding the same bytes still
				// counts as a change.
				if (_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		/// <summary>
		/// This property points to a related <see cref="global::VALNEVIK.Huxley.BusinessLayer.Entities.Account"  />.
		/// </summary>
		public global::VALNEVIK.Huxley.BusinessLayer.Entities.Account Account
		{
			get
			{

				// The lazy loader runs first, then the load invoker receives whatever the field
				// holds, which may be null.
				if (_LazyLoader != null)
				{
					_LazyLoader.Load(this, @"Account");
				}
				if (_LoadInvoker != null)
				{
					_LoadInvoker.Invoke(_Account);
				}
				return _Account;
			}
			set
			{
				var currentValue = _Account;
				// Assigning the instance already held does nothing, so the Remove and Add below
				// run only on a real change.
				if (!object.ReferenceEquals(currentValue, value))
				{
					SendPropertyChanging();
					if (currentValue != null)
					{
						// The field is cleared before Remove, so the old account's collection is
						// updated while this entity no longer points at it.
						_Account = null;
						currentValue.TaxCodePaidAccount.Remove(this);
					}
					_Account = value;
					if (value != null)
					{
						value.TaxCodePaidAccount.Add(this);
						// The foreign key is copied from the account's RealId, so an account with
						// RealId 42 gives 42. The field is written directly, so only the "Account"
						// change is announced.
						_AccountRecordId = ((VALNEVIK.Huxley.Utilities.Context.IEntityServices) value).RealId;
					}
					else
					{
						_AccountRecordId = default(global::System.Nullable<int>);
					}
					SendPropertyChanged("Account");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		/// <summary>
		/// This property points to a related <see cref="global::VALNEVIK.Huxley.BusinessLayer.Entities.TaxCode"  />.
		/// </summary>
		public global::VALNEVIK.Huxley.BusinessLayer.Entities.TaxCode TaxCode
		{
			get
			{

				if (_LazyLoader != null)
				{
					_LazyLoader.Load(this, @"TaxCode");
				}
				if (_LoadInvoker != null)
				{
					_LoadInvoker.Invoke(_TaxCode);
				}
				return _TaxCode;
			}
			set
			{
				var currentValue = _TaxCode;
				if (!object.ReferenceEquals(currentValue, value))
				{
					SendPropertyChanging();
					if (currentValue != null)
					{
						_TaxCode = null;
						// Unlike Account, this side holds a single back reference: the old tax
						// code's reference is cleared and the new one's is set to this entity.
						currentValue.TaxCodePaidAccount = null;
					}
					_TaxCode = value;
					if (value != null)
					{
						value.TaxCodePaidAccount = this;
						// The key follows the tax code: assigning one with RealId 15 makes
						// TaxCodeId and Id 15, and assigning null makes them 0.
						_TaxCodeId = ((VALNEVIK.Huxley.Utilities.Context.IEntityServices) value).RealId;
					}
					else
					{
						_TaxCodeId = 0;
					}
					SendPropertyChanged("TaxCode");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[field: global::System.NonSerialized]
		public event global::System.ComponentModel.PropertyChangingEventHandler PropertyChanging;

		[field: global::System.NonSerialized]
		public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Sends the PropertyChanging event
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			// With no subscribers, nothing is raised.
			if (PropertyChanging != null)
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		/// <summary>
		/// Sends the PropertyChanged event.
		/// </summary>
		protected virtual void SendPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}

		int global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.RealId
		{
			get
			{
				return _TaxCodeId;
			}
		}

		void global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.SetServices(global::System.Func<global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, global::System.Func<global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker> loadInvoker, global::System.Func<global::VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges> forceDetectChanges)
		{
			// Each factory is called only when its field is still null, so services set earlier
			// are kept.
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

		void global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.ClearServices()
		{
			// After clearing, the navigation getters skip loading and the setters skip change
			// detection.
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}

		void global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.ForceDetectChanges()
		{
			if (_ForceDetectChanges != null)
			{
				_ForceDetectChanges.ForceDetectChanges();
			}
		}

		void global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.ResetEntityId()
		{
			// Only the key is zeroed; the TaxCode navigation is left as it is.
			_TaxCodeId = 0;
		}

		/// <summary>
		/// Constructs a new instance of the <see cref="Huxley.BusinessLayer.Entities.TaxCodePaidAccount" /> type. Using a source object to initialize the new instance.
		/// </summary>
		/// <param name="source">The source object.</param>
		protected TaxCodePaidAccount(global::VALNEVIK.Huxley.BusinessLayer.Entities.TaxCodePaidAccount source) : this()
		{
			// Chains to the parameterless constructor first, so the navigations start as null
			// before CopyEntity runs.
			CopyEntity(source);
		}

		global::VALNEVIK.Huxley.API.Entities.IAccount global::VALNEVIK.Huxley.API.Entities.IIntTaxCodePaidAccount.Account
		{
			get
			{
				return this.Account;
			}
			set
			{
				// The cast throws InvalidCastException if the value is an IAccount that is not an
				// Account; null passes through and clears the relationship.
				if (!object.ReferenceEquals(((global::VALNEVIK.Huxley.API.Entities.IIntTaxCodePaidAccount)this).Account, value))
				{
					this.Account = (global::VALNEVIK.Huxley.BusinessLayer.Entities.Account)value;
				}
			}
		}

		global::System.Nullable<int> global::VALNEVIK.Huxley.API.Entities.ITaxCodePaidAccount.AccountId
		{
			get
			{
				return _AccountRecordId;
			}
			set
			{

				// Writes the foreign key directly, with no events and no change detection, and
				// leaves the Account navigation unchanged.
				_AccountRecordId = value;
			}
		}

		global::VALNEVIK.Huxley.API.Entities.ITaxCode global::VALNEVIK.Huxley.API.Entities.ITaxCodePaidAccount.TaxCode
		{
			get
			{
				return this.TaxCode;
			}
			set
			{
				if (!object.ReferenceEquals(((global::VALNEVIK.Huxley.API.Entities.ITaxCodePaidAccount)this).TaxCode, value))
				{
					// The cast throws InvalidCastException if the value is an ITaxCode that is not
					// a TaxCode.
					this.TaxCode = (global::VALNEVIK.Huxley.BusinessLayer.Entities.TaxCode)value;
				}
			}
		}

		int global::VALNEVIK.Huxley.API.Entities.ITaxCodePaidAccount.TaxCodeId
		{
			get
			{
				return _TaxCodeId;
			}
			set
			{

				// Changes the key without events, change detection or any update to the TaxCode
				// navigation.
				_TaxCodeId = value;
			}
		}

		/// <summary>
		/// Gets the Domain Id.
		/// </summary>
		public override int Id
		{
			get
			{
				// Id is the same value as the key.
				return _TaxCodeId;
			}
        }

		/// <summary>
		/// Creates a copy of the current instance.
		/// </summary>
		public virtual VALNEVIK.Huxley.Services.API.Entities.ISAPITaxCodePaidAccount Clone() => new VALNEVIK.Huxley.BusinessLayer.Entities.TaxCodePaidAccount(this);

		/// <summary>
		/// Creates a new instance of the <see cref="Huxley.BusinessLayer.Entities.TaxCodePaidAccount" /> type from a dynamic instance.
		/// </summary>
		/// <param name="taxCodePaidAccount">The type with source properties.</param>
		public static VALNEVIK.Huxley.BusinessLayer.Entities.TaxCodePaidAccount CreateFromDynamic(dynamic taxCodePaidAccount)
		{
			// Builds an entity from flattened, prefixed member names, writing fields directly so
			// no events fire and the navigations stay null. A missing member on the dynamic source
			// fails at run time with a binder exception.
			VALNEVIK.Huxley.BusinessLayer.Entities.TaxCodePaidAccount newTaxCodePaidAccount = new VALNEVIK.Huxley.BusinessLayer.Entities.TaxCodePaidAccount();
			newTaxCodePaidAccount._ChangeCtr = taxCodePaidAccount.TaxCodePaidAccountChangeCtr;
			newTaxCodePaidAccount._AccountRecordId = taxCodePaidAccount.TaxCodePaidAccountAccountRecordId;
			newTaxCodePaidAccount._TaxCodeId = taxCodePaidAccount.TaxCodePaidAccountTaxCodeRecordId;
			return newTaxCodePaidAccount;
        }
	}

}

#pragma warning restore 1591
