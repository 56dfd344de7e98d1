/*
 * Defines the account budget entity, which stores one amount per account, year and month, with an
 * optional foreign currency. Each mapped property setter does nothing when the value is unchanged;
 * otherwise it raises PropertyChanging, stores the value, raises PropertyChanged and then calls
 * the injected change-detection service. The Account and Currency references call the injected
 * lazy loader and load invoker before returning their field, and their setters copy the related
 * entity's RealId into the matching id field. Services come from the two-argument constructor or
 * from SetServices, and until they are set, loading and change detection do nothing.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.SqlTypes;
using System.ComponentModel;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.ValidationFramework;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API.Services.Entities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	[Table("AccountBudget")]
	public class AccountBudget : BusinessObject, INotifyPropertyChanging, INotifyPropertyChanged, IIntAccountBudget, IEntityServices
	{
		private int _RecordID;
		private byte[] _ChangeCtr;
		private int _AccountId;
		private int _Year;
		private int _Month;
		private decimal _Amount;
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
		
		/// <summary>
		/// One shared instance with an empty property name, so PropertyChanging never says which
		/// property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
		
		private void OnCreated()
		{
		}

		public AccountBudget() 
			: base ()
		{
			_Account = null;
			_Currency = null;
			OnCreated();
		}
		
		public AccountBudget(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		
		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Uses the shared empty-name arguments, so subscribers learn that something will change
		/// but not what.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if (this.PropertyChanging != null)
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
		
		[MappedAttribute]
		[Key]
		[Column("RecordID")]
		public int RecordID
		{
			get { return this._RecordID; }
			// Every scalar setter follows the same order: compare, raise Changing, assign, raise
			// Changed, then force change detection. Setting an equal value raises no events.
			set
			{
				if (this._RecordID != value)
				{
					this.SendPropertyChanging();
					this._RecordID = value;
					this.SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute]
		[Timestamp]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get { return this._ChangeCtr; }
			set
			{
				// Arrays are compared by reference here, so a new array with the same bytes still
				// counts as a change.
				if (this._ChangeCtr != value)
				{
					this.SendPropertyChanging();
					this._ChangeCtr = value;
					this.SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute]
		[Column("AccountId")]
		public int AccountId
		{
			get { return this._AccountId; }
			set
			{
				if (this._AccountId != value)
				{
					this.SendPropertyChanging();
					this._AccountId = value;
					this.SendPropertyChanged("AccountId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute]
		[Column("Year")]
		public int Year
		{
			get { return this._Year; }
			set
			{
				if (this._Year != value)
				{
					this.SendPropertyChanging();
					this._Year = value;
					this.SendPropertyChanged("Year");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute]
		[Column("Month")]
		public int Month
		{
			get { return this._Month; }
			set
			{
				if (this._Month != value)
				{
					this.SendPropertyChanging();
					this._Month = value;
					this.SendPropertyChanged("Month");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute]
		[Column("Amount")]
		public decimal Amount
		{
			get { return this._Amount; }
			set
			{
				if (this._Amount != value)
				{
					// Precision 19 with scale 6 leaves 13 digits before the decimal point. For
					// example, 9999999999999.5 passes, while 10000000000000 has 14 integer digits
					// and fails. When the check fails, the field keeps its old value and no events
					// are raised.
					try {
						// this is only to test that the value fits in the new scale
						Decimal res = SqlDecimal.ConvertToPrecScale( new SqlDecimal((value)), 19, 6).Value;
					} catch(Exception ex) {
						throw new HuxleyDataException(ExceptionCodes.EException_Budget_Database_Millons ,ex);
					}
					this.SendPropertyChanging();
					this._Amount = value;
					this.SendPropertyChanged("Amount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute]
		[Column("ForeignCurrencyId")]
		public int? ForeignCurrencyId
		{
			get { return this._ForeignCurrencyId; }
			set
			{
				if (this._ForeignCurrencyId != value)
				{
					this.SendPropertyChanging();
					this._ForeignCurrencyId = value;
					this.SendPropertyChanged("ForeignCurrencyId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute]
		public Account Account
		{
			get 
			{
				// The loader is asked to fill the field before it is read. With no services set,
				// the current field, possibly null, is returned as it is.
				if (this._LazyLoader != null)
					_LazyLoader.Load(this, "Account");
				if (this._LoadInvoker != null) _LoadInvoker.Invoke(_Account);
				return this._Account; 
			}
			set
			{
				Account previousValue = this._Account;
				if (previousValue != value)
				{
					this.SendPropertyChanging();
					// The field is cleared before the entity is removed from the old account's
					// collection, so it no longer points at that account during the removal.
					if (previousValue != null)
					{
						this._Account = null;
						previousValue.AccountBudget.Remove(this);
					}
					this._Account = value;
					if (value != null)
					{
						value.AccountBudget.Add(this);
						// The id is written to the field directly, so no separate AccountId change
						// events are raised. Only the Account events are sent.
						this._AccountId = ((IEntityServices)value).RealId;
					}
					else
					{
						// Without an account, the foreign key becomes 0, not null, because
						// AccountId is a non-nullable int.
						this._AccountId = 0;
					}
					this.SendPropertyChanged("Account");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute]
		private Currency Currency
		{
			get 
			{
				if (this._LazyLoader != null)
					_LazyLoader.Load(this, "Currency");
				if (this._LoadInvoker != null) _LoadInvoker.Invoke(_Currency);
				return this._Currency; 
			}
			set
			{
				if (this._Currency != value)
				{
					this.SendPropertyChanging();
					this._Currency = value;
					this.SendPropertyChanged("Currency");
					if (value != null)
					{
						// Like Account, this keeps ForeignCurrencyId in step without raising its
						// own change events. Clearing the currency makes the id null.
						this._ForeignCurrencyId = ((IEntityServices)value).RealId;
					}
					else
					{
						this._ForeignCurrencyId = null;
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		#region IEntityServices Members
		int IEntityServices.RealId
		{
			get { return _RecordID; }
		}
		
		/// <summary>
		/// Each factory is called only when its service is still null, so services that are already
		/// set, including those passed to the constructor, are kept.
		/// </summary>
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			if(_LazyLoader == null)
			{
				_LazyLoader = lazyLoader();
			}
			
			if(_LoadInvoker == null)
			{
				_LoadInvoker = loadInvoker();
			}
			
			if (_ForceDetectChanges == null)
			{
				_ForceDetectChanges = forceDetectChanges();
			}
		}
		
		/// <summary>
		/// After this, lazy loading, load invoking and change detection all do nothing until
		/// SetServices is called again.
		/// </summary>
		void IEntityServices.ClearServices()
		{
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}
		
		void IEntityServices.ForceDetectChanges()
		{
			if(_ForceDetectChanges != null)
			{
				_ForceDetectChanges.ForceDetectChanges();
			}
		}

		/// <summary>
		/// Sets the key to 0 directly, with no change events and no forced change detection.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			this._RecordID = 0;
		}

		#endregion
		
		/// <summary>
		/// Used by Clone to produce a new instance whose state comes from CopyEntity.
		/// </summary>
		protected AccountBudget(AccountBudget other) : this() 
		{
			this.Copy(other);
		}

		protected void Copy(AccountBudget other)
		{
			this.CopyEntity(other);
		}
		
		/// <summary>
		/// Gets the entity's unique id.  Cannot be null.
		/// </summary>
		public override int Id { get { return this.RecordID; } }

		#region IIntAccountBudget Members

		/// <summary>
		/// The values go through the property setters, so change events fire for each one that
		/// differs from its default.
		/// </summary>
		public AccountBudget(int accountId, int year, int month)
		{
			this.AccountId = accountId;
			this.Year = year;
			this.Month = month;
		}

		/// <summary>
		/// The key is built from account, year and month, which is the one budget entry per account
		/// per month that the entity models.
		/// </summary>
		public AccountBudgetKey GetKey()
		{
			return new AccountBudgetKey(this.AccountId, this.Year, this.Month);
		}

		public ISAPIAccountBudget Clone()
		{
			return new AccountBudget(this);
		}

		#endregion
	}
}
