/*
 * Maps one AccountBalance table row to an object that raises change notifications and forces
 * change detection whenever a mapped value really changes. Each setter raises PropertyChanging
 * with an empty name, stores the value, raises PropertyChanged with the property name, then asks
 * the injected detector to detect changes. Navigation getters call the lazy loader and then the
 * load invoker before returning their field. Services arrive through a constructor or
 * IEntityServices.SetServices, and the IAmount view of CurrentBalance is rebuilt on construction
 * and after deserialization.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using System;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Linq;
using System.ServiceModel;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.Utilities.Context;
using API = VALNEVIK.Huxley.API;
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	[Table(@"AccountBalance")]
	public class AccountBalance : BusinessObject, IBusinessEntity, ISAPIAccountBalance
	{
		private int _RecordID;
		private byte[] _ChangeCtr;
		private int _AccountId;
		private decimal _CurrentBalance;
		private decimal _CurrentBalanceForeign;
		private int? _ForeignCurrencyId;
		private Account _Account;
		[NonSerialized]
		private Currency _Currency;
		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;

		
		
		#region implements IEntityServices
		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// One shared instance with an empty property name serves every PropertyChanging event, so
		/// handlers cannot tell which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		
		/// <summary>
		/// Each factory is invoked only when its field is still null, so services given to the
		/// two-argument constructor are kept.
		/// </summary>
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges) 
		{
			if (this._LazyLoader == null)
			{
				this._LazyLoader = lazyLoader();
			}

			if (this._LoadInvoker == null)
			{
				this._LoadInvoker = loadInvoker();
			}

			if (this._ForceDetectChanges == null)
			{
				this._ForceDetectChanges = forceDetectChanges();
			}
		}

		/// <summary>
		/// After clearing, lazy loading, load invocation and forced detection all become no-ops.
		/// </summary>
		void IEntityServices.ClearServices() 
		{
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}

		void IEntityServices.ForceDetectChanges()
		{
			if (this._ForceDetectChanges != null)
			{
				this._ForceDetectChanges.ForceDetectChanges();
			}
		}

		/// <summary>
		/// Writes the field directly, so no change events fire and no detection is forced.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			this._RecordID = default(int);
		}

		/// <summary>
		/// Runs from the parameterless constructor, which every other constructor chains to, so
		/// each instance subscribes the handler and gets a balance wrapper.
		/// </summary>
		private void OnCreated()
		{
			this.PropertyChanged += new PropertyChangedEventHandler(this.OnPropertyChangedEvent);
			this.InitializeCurrentBalance();
		}

		public AccountBalance() 
		{
			this._Account = null;
			this._Currency = null;
			OnCreated();
		}

		/// <summary>
		/// this() runs first, so OnCreated completes before the services are stored.
		/// </summary>
		public AccountBalance(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) :
			this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}
		#endregion
		[Mapped]
		[Key]
		[Column("RecordID")]
		public int RecordID
		{
			get { return this._RecordID; }
			set 
			{
				if ((this._RecordID != value))
				{
					this.SendPropertyChanging();
					this._RecordID = value;
					this.SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
	
		[Mapped]
		[Timestamp]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get { return this._ChangeCtr; }
			set 
			{
				// Arrays compare by reference here, so assigning a new array with identical bytes
				// still counts as a change.
				if ((this._ChangeCtr != value))
				{
					this.SendPropertyChanging();
					this._ChangeCtr = value;
					this.SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
	
		[Mapped]
		[Column("AccountId")]
		public int AccountId
		{
			get { return this._AccountId; }
			set 
			{
				if ((this._AccountId != value))
				{
					SendPropertyChanging();
					this._AccountId = value;
					SendPropertyChanged("AccountId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
	
		[Mapped]
		[Column("CurrentBalance")]
		public decimal CurrentBalance
		{
			get { return this._CurrentBalance; }
			set 
			{
				if ((this._CurrentBalance != value))
				{
					try
					{
						// The converted value is discarded; the call matters only if it throws,
						// e.g. for a value with 17 digits before the point, more than the 16 that
						// precision 19 and scale 3 leave. The field then stays unchanged.
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
					}
					catch (Exception ex)
					{
						throw new Huxley.API.HuxleyDataException(Huxley.API.ExceptionCodes.FrameworkDataParameterInvalidRange, ex);
					}

					this.SendPropertyChanging();
					this._CurrentBalance = value;
					this.SendPropertyChanged("CurrentBalance");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
	
		[Mapped]
		[Column("CurrentBalanceForeign")]
		public decimal CurrentBalanceForeign
		{
			get { return this._CurrentBalanceForeign; }
			set 
			{
				if ((this._CurrentBalanceForeign != value))
				{
					try
					{
						// Same range check as CurrentBalance, wrapped in the same exception.
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
					}
					catch (Exception ex)
					{
						throw new Huxley.API.HuxleyDataException(Huxley.API.ExceptionCodes.FrameworkDataParameterInvalidRange, ex);
					}

					this.SendPropertyChanging();
					this._CurrentBalanceForeign = value;
					this.SendPropertyChanged("CurrentBalanceForeign");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
	
		[Mapped]
		[Column("ForeignCurrencyId")]
		public int? ForeignCurrencyId
		{
			get { return this._ForeignCurrencyId; }
			set 
			{
				// Nullable comparison: null to null is no change, null to 5 is a change.
				if ((this._ForeignCurrencyId != value))
				{
					SendPropertyChanging();
					this._ForeignCurrencyId = value;
					SendPropertyChanged("ForeignCurrencyId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
	
		[Mapped]
		public Account Account 
		{ 
			get 
			{ 
				// The loader may fill _Account first, so the invoker and the return see the loaded
				// value.
				this._LazyLoader?.Load(this, "Account");
				this._LoadInvoker?.Invoke(this._Account);
				return this._Account;
			}
			set 
			{
				// Keeps both sides linked: the old account's back-reference is cleared, the new
				// one's set, and _AccountId is written directly, bypassing the AccountId setter
				// and its notification. Assigning an account whose RealId is 42 sets AccountId to
				// 42; assigning null sets 0.
				var previousValue = this._Account;
				if ((previousValue != value))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Account = null;
						previousValue.AccountBalance = null;
					}

					this._Account = value;
					if ((value != null))
					{
						value.AccountBalance = this;
						_AccountId = ((IEntityServices)value).RealId;
					}
					else
					{
						_AccountId = default(int);
					}

					this.SendPropertyChanged("Account");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		private Currency Currency 
		{ 
			get 
			{ 
				this._LazyLoader?.Load(this, "Currency");
				this._LoadInvoker?.Invoke(this._Currency);
				return this._Currency;
			}
			set 
			{
				// Unlike Account, no back-reference is maintained, and the events fire before
				// _ForeignCurrencyId is updated, with no separate ForeignCurrencyId notification.
				if ((this._Currency != value))
				{
					this.SendPropertyChanging();
					this._Currency = value;
					this.SendPropertyChanged("Currency");
					
					if ((value != null))
					{
						this._ForeignCurrencyId = ((IEntityServices)value).RealId;
					}
					else
					{
						_ForeignCurrencyId = default(int?);
					}

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Returns the raw key field, which Account and Currency setters copy into foreign key
		/// fields.
		/// </summary>
		int IEntityServices.RealId 
		{ 
			get { return this._RecordID; }
		}
		
		protected virtual void SendPropertyChanging()
		{ 
			if ((this.PropertyChanging != null))
			{ 
				this.PropertyChanging(this, emptyChangingEventArgs);
			} 
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{ 
			if ((this.PropertyChanged != null))
			{ 
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			} 
		}



		#region IAccountBalance Members


		/// <summary>
		/// Id and RecordID always return the same value.
		/// </summary>
		public override int Id
		{
			get { return this.RecordID; }
		}

		IAmount IAccountBalance.CurrentBalance
		{
			get
			{
				// If it's null, or was deserialised from an old service or something, 
				// reinit it.
				InitializeCurrentBalance();
				return _currentBalanceAmount;
			}
		}

		[NonSerialized]
		IAmount _currentBalanceAmount;
		/// <summary>
		/// Amount receives a delegate over CurrentBalance rather than a copy of its current value.
		/// </summary>
		private void InitializeCurrentBalance()
		{
			this._currentBalanceAmount = new Amount(
							() => this.CurrentBalance);
		}

		/// <summary>
		/// The wrapper field is not serialized, so it is rebuilt here once deserialization
		/// completes.
		/// </summary>
		[System.Runtime.Serialization.OnDeserialized]
		void OnDeserialized(System.Runtime.Serialization.StreamingContext streamingContext)
		{
			this.InitializeCurrentBalance();
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// Initializes a new instance of the <see cref="AccountBalance"/> class.
		/// </summary>
		/// <param name="source">The source.</param>
		protected AccountBalance(AccountBalance source)
			: this()
		{
			// Copying runs after this(), so the new instance has its own handler subscription and
			// wrapper.
			Copy(source);
		}

		/// <summary>
		/// Makes a copy of all fields on the object.
		/// </summary>
		/// <param name="other">The other.</param>
		protected void Copy(AccountBalance other)
		{
			CopyEntity(other);
		}

		public ISAPIAccountBalance Clone()
		{
			// Builds the copy through the protected copy constructor.
			return new AccountBalance(this);
		}

		#endregion
	
	}
}
