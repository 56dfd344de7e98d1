/*
 * Holds one account's balance in one foreign currency as a mapped entity row, with the
 * local-currency equivalent and a conversion opening balance. Every property setter does nothing
 * when the value is unchanged; otherwise it raises PropertyChanging, stores the field, raises
 * PropertyChanged and asks the injected change detector to run. The decimal setters first check
 * that the value fits the database column and reject it before any notification. The Account and
 * Currency getters trigger lazy loading through injected services, which the constructor or
 * SetServices supplies and ClearServices removes. Setting Account also keeps the account's
 * collection and AccountId in step.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using System.ComponentModel;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Utilities.General;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;



namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable()]
	[Table("AccountBalanceForeign")]
	public class AccountBalanceForeign : BusinessObject, IBusinessEntity, ISAPIAccountBalanceForeign, IIntAccountBalanceForeign
	{

		#region Private Fields

		private int _RecordID;
		private byte[] _ChangeCtr;
		private int _AccountId;
		private int _ForeignCurrencyId;
		private decimal _CurrentBalanceLocal;
		private decimal _CurrentBalanceForeign;
		private decimal _ConversionOpeningBalanceForeign;
		
		
		private Account _Account;
		/// <summary>
		/// Unlike _Account, the loaded currency is excluded from serialization.
		/// </summary>
		[NonSerialized] private Currency _Currency;

		#endregion

		#region Extensibility

		/// <summary>
		/// Every use of these three services is null-conditional, so an entity with no services
		/// attached still reads and writes its fields; it just never loads or forces change
		/// detection.
		/// </summary>
		[NonSerialized] protected ILazyLoader _LazyLoader;
		[NonSerialized] protected ILoadInvoker _LoadInvoker;
		[NonSerialized] protected IForceDetectChanges _ForceDetectChanges;

		#endregion
		
		#region Properties

		[Key]
		[Column("RecordID")]
		[Mapped]
		public int RecordID
		{
			get
			{
				return _RecordID;
			}
			
			set
			{
				if (_RecordID != value)
				{
					SendPropertyChanging();
					_RecordID = value;
					SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		

		// version check (optimistic concurrency) field
		
		[Timestamp]
		[Column("ChangeCtr")]
		[Mapped]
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
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Column("AccountId")]
		[Mapped]
		public int AccountId
		{
			get
			{
				return _AccountId;
			}
			
			set
			{
				if (_AccountId != value)
				{
					SendPropertyChanging();
					_AccountId = value;
					SendPropertyChanged("AccountId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Column("ForeignCurrencyId")]
		[Mapped]
		public int ForeignCurrencyId
		{
			get
			{
				return _ForeignCurrencyId;
			}
			
			set
			{
				if (_ForeignCurrencyId != value)
				{
					SendPropertyChanging();
					_ForeignCurrencyId = value;
					SendPropertyChanged("ForeignCurrencyId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Column("CurrentBalanceLocal")]
		[Mapped]
		public decimal CurrentBalanceLocal
		{
			get
			{
				return _CurrentBalanceLocal;
			}
			
			set
			{
				if (_CurrentBalanceLocal != value)
				{
					try 
					{
						// The converted value is discarded; the call only serves as a range check.
						// Precision 19 with scale 3 leaves 16 digits before the point, so a value
						// such as 10^16, which has 17, cannot be converted and throws.
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3); // Must be 20 chars not counting the -
					}
					catch(Exception ex)
					{
						// Any conversion failure is rethrown as a data exception with the original
						// kept as the inner exception, before any notification or field change
						// happens.
						throw new HuxleyDataException(ExceptionCodes.ERR_VALUE_OUTSIDE_DATABASE_RANGE, ex);
					}
					SendPropertyChanging();
					_CurrentBalanceLocal = value;
					SendPropertyChanged("CurrentBalanceLocal");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Column("CurrentBalanceForeign")]
		[Mapped]
		public decimal CurrentBalanceForeign
		{
			get
			{
				return _CurrentBalanceForeign;
			}
			
			set
			{
				if (_CurrentBalanceForeign != value)
				{
					try 
					{
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3); // Must be 20 chars not counting the -
					}
					catch(Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.ERR_VALUE_OUTSIDE_DATABASE_RANGE, ex);
					}
					SendPropertyChanging();
					_CurrentBalanceForeign = value;
					SendPropertyChanged("CurrentBalanceForeign");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Column("ConversionOpeningBalanceForeign")]
		[Mapped]
		public decimal ConversionOpeningBalanceForeign
		{
			get
			{
				return _ConversionOpeningBalanceForeign;
			}
			
			set
			{
				if (_ConversionOpeningBalanceForeign != value)
				{
					try 
					{
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3); // Must be 20 chars not counting the -
					}
					catch(Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.ERR_VALUE_OUTSIDE_DATABASE_RANGE, ex);
					}
					SendPropertyChanging();
					_ConversionOpeningBalanceForeign = value;
					SendPropertyChanged("ConversionOpeningBalanceForeign");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		


		[Mapped]
		public Account Account
		{
			get
			{
				// When a lazy loader is attached, the reference is loaded first and the loaded
				// value is then handed to the load invoker; with neither attached, the field is
				// returned as it stands.
				_LazyLoader?.Load(this, "Account");
				_LoadInvoker?.Invoke(_Account);

				return _Account;
			}
			set
			{
				Account oldValue = _Account;
				if (oldValue != value)
				{
					SendPropertyChanging();

					if (oldValue != null)
					{
						// The field is cleared before the old account's collection drops this
						// entity, so during that removal this entity no longer points at the old
						// account.
						_Account = null;
						oldValue.AccountBalanceForeign.Remove(this);
					}
					_Account = value;
					if (value != null)
					{
						value.AccountBalanceForeign.Add(this);
						// The key is written to the field directly, so only the "Account" change
						// is announced, not an AccountId change.
						_AccountId = ((IEntityServices)value).RealId;
					}
					else
					{
						// Detaching from an account resets the key to 0.
						_AccountId = default(int);
					}

					SendPropertyChanged("Account");
					((IEntityServices)this).ForceDetectChanges();

				}
			}
		}


		[Mapped]
		Currency Currency
		{
			get
			{
				_LazyLoader?.Load(this, "Currency");
                _LoadInvoker?.Invoke(_Currency);

                return _Currency;
			}

			set
			{
				// This setter updates no collection on the currency; it only replaces the
				// reference and the key.
				if (_Currency != value)
				{
					SendPropertyChanging();
					_Currency = value;
					SendPropertyChanged("Currency");
					if (value != null)
					{
						// As with Account, the key is set through the field, so no
						// ForeignCurrencyId notification is raised.
						_ForeignCurrencyId = ((IEntityServices)value).RealId;
					}
					else
					{
						_ForeignCurrencyId = default(int);
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		
		#region IEntityServices Members
		
		
		/// <summary>
		/// Reads the backing field directly, bypassing the RecordID property.
		/// </summary>
		int IEntityServices.RealId
		{
			get { return _RecordID; }
		}
		
		
		#endregion

		
		#region INotifyPropertyChanging, INotifyPropertyChanged
		
		/// <summary>
		/// One shared instance with an empty property name serves every PropertyChanging raise, so
		/// listeners are not told which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

		/// <summary>
		/// Handlers are not serialized, so a deserialized copy has no subscribers, including the
		/// one OnCreated attaches.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
			if (PropertyChanging != null)
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion

		#region IEntityServices Members

		/// <summary>
		/// Only services that are still null are filled, and their factories are called only then;
		/// services given to the constructor are kept, and a second call replaces nothing.
		/// </summary>
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			if (_LazyLoader == null)
				_LazyLoader = lazyLoader();
			if (_LoadInvoker == null)
				_LoadInvoker = loadInvoker();
			if (_ForceDetectChanges == null)
				_ForceDetectChanges = forceDetectChanges();
		}

		/// <summary>
		/// Afterwards lazy loads and forced change detection become no-ops until SetServices runs
		/// again.
		/// </summary>
		void IEntityServices.ClearServices()
		{
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}

		void IEntityServices.ForceDetectChanges()
		{
            _ForceDetectChanges?.ForceDetectChanges();
		}

		void IEntityServices.ResetEntityId()
		{
			// The key is reset through the field, so no change notification is raised.
			_RecordID = default(int);
		}


		#endregion

		#region IUniqueEntity Members

		public override int Id { get { return RecordID; } }

		#endregion

		#region ICloneable<ISAPIAccountBalanceForeign> Members

		/// <summary>
		/// Chaining to the default constructor first attaches the PropertyChanged handler before
		/// the source's values are copied.
		/// </summary>
		protected AccountBalanceForeign(AccountBalanceForeign source)
			: this()
		{
			Copy(source);
		}

		protected void Copy(AccountBalanceForeign other)
		{
			CopyEntity(other);
		}

		public ISAPIAccountBalanceForeign Clone()
		{
			return new AccountBalanceForeign(this);
		}
		#endregion

        #region Constructors

        private void OnCreated()
        {
            // Every PropertyChanged raised by the setters also reaches OnPropertyChangedEvent.
            this.PropertyChanged += OnPropertyChangedEvent;
        }

        public AccountBalanceForeign()
        {
            _Account = null;
            _Currency = null;
            OnCreated();
        }

        /// <summary>
        /// The change detector stays null here until SetServices supplies it.
        /// </summary>
        public AccountBalanceForeign(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        #endregion Constructors

    }

}
