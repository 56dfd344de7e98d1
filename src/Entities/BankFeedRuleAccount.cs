/*
 * Represents one row of the BankFeedRuleAccount table, linking one bank feed rule to one account
 * through two integer foreign keys, with a RecordID key and a ChangeCtr timestamp column. Every
 * mapped setter runs the same sequence: return early if the value is unchanged, raise
 * PropertyChanging, store the value, raise PropertyChanged with the property name, then ask the
 * injected change-detection service to run. The private navigation properties load their related
 * entity on read through the lazy loader and the load invoker. On write, they copy the related
 * entity's RealId into the matching foreign key field. The three services come from the
 * constructor or from SetServices and are removed by ClearServices; while a service is null, every
 * call to it is skipped.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// Entity class which represents the entity 'BankFeedRuleAccount'.<br />
	/// </summary>
	[Serializable]
	[Table("BankFeedRuleAccount")]
	public class BankFeedRuleAccount : IBusinessEntity, IEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices
	{
		/// <summary>
		/// All instances share this one args object, and its property name is String.Empty, so
		/// PropertyChanging handlers are not told which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private Int32 _RecordID;
		private Byte[] _ChangeCtr;
		private Int32 _BankFeedRuleId;
		private Int32 _AccountId;
		/// <summary>
		/// Related entities and services are left out of binary serialization, so a deserialized
		/// copy holds only the scalar fields until SetServices is called again.
		/// </summary>
		[NonSerialized]
		private Account _Account;
		[NonSerialized]
		private BankFeedRule _BankFeedRule;

		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;
        
        /// <summary>CTor</summary>
		public BankFeedRuleAccount()
		{
			_Account = null;
			_BankFeedRule = null;
		}
        
        /// <summary>CTor</summary>
		public BankFeedRuleAccount(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
		    // Only two services are taken here; _ForceDetectChanges stays null until SetServices
		    // fills it.
		    _LazyLoader = lazyLoader;
		    _LoadInvoker = loadInvoker;
		}

		/// <summary>Event which is raised before a property value changes.</summary>
		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>Event which is raised after a property value changed.</summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>Method which is used to raise the PropertyChanging event.</summary>
		protected virtual void SendPropertyChanging()
		{
			if (PropertyChanging != null)
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		/// <summary>Method which is used to raise the PropertyChanged event.</summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>The RecordID property of the Entity BankFeedRuleAccount</summary>
		[MappedAttribute()]
		[Key]
		[Column("RecordID")]
		public Int32 RecordID
		{
			get { return _RecordID; }
			set
			{
				// Equal values return early, so assigning the current value raises no events and
				// triggers no change detection.
				if (_RecordID != value)
				{
					SendPropertyChanging();
	                
					_RecordID = value;
					SendPropertyChanged("RecordID");
                    ((IEntityServices)this).ForceDetectChanges();				}
			}
		}

		/// <summary>The ChangeCtr property of the Entity BankFeedRuleAccount</summary>
		[MappedAttribute()]
		[Timestamp]
		[Column("ChangeCtr")]
		public Byte[] ChangeCtr
		{
			get { return _ChangeCtr; }
			set
			{
				// Byte arrays compare by reference here, so assigning a new array with the same
				// bytes still counts as a change and raises both events.
				if (_ChangeCtr != value)
				{
					SendPropertyChanging();
	                
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();				}
			}
		}

		/// <summary>The BankFeedRuleId property of the Entity BankFeedRuleAccount</summary>
		[MappedAttribute()]
		[Column("BankFeedRuleId")]
		public Int32 BankFeedRuleId
		{
			get { return _BankFeedRuleId; }
			set
			{
				if (_BankFeedRuleId != value)
				{
					SendPropertyChanging();
	                
					_BankFeedRuleId = value;
					SendPropertyChanged("BankFeedRuleId");
                    ((IEntityServices)this).ForceDetectChanges();				}
			}
		}

		/// <summary>The AccountId property of the Entity BankFeedRuleAccount</summary>
		[MappedAttribute()]
		[Column("AccountId")]
		public Int32 AccountId
		{
			get { return _AccountId; }
			set
			{
				if (_AccountId != value)
				{
					SendPropertyChanging();
	                
					_AccountId = value;
					SendPropertyChanged("AccountId");
                    ((IEntityServices)this).ForceDetectChanges();				}
			}
		}

		/// <summary>This property is the related entity instance for the FK_BankFeedRuleAccount_Account relation</summary>
		[MappedAttribute()]
		private Account Account
		{
			get
			{
			    // Asks the lazy loader to fill _Account, hands the field to the load invoker, then
			    // returns it; with no services attached it returns whatever the field holds, which
			    // is null after construction.
			    _LazyLoader?.Load(this, "Account");
			    _LoadInvoker?.Invoke(_Account);
	            return _Account;
			}
			set
			{
				if (_Account != value)
				{
					SendPropertyChanging();
	                
					_Account = value;
					SendPropertyChanged("Account");
                    // The key field is written directly, bypassing the AccountId setter, so no
                    // separate AccountId notification is raised; clearing the relation sets the
                    // key to 0.
                    if (value != null)
                    {
                        _AccountId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _AccountId = 0;
                    }

                    ((IEntityServices)this).ForceDetectChanges();				}
			}
		}
		
		/// <summary>This property is the related entity instance for the FK_BankFeedRuleAccount_BankFeedRule relation</summary>
		[MappedAttribute()]
		private BankFeedRule BankFeedRule
		{
			get
			{
			    _LazyLoader?.Load(this, "BankFeedRule");
			    _LoadInvoker?.Invoke(_BankFeedRule);
	            return _BankFeedRule;
			}
			set
			{
				if (_BankFeedRule != value)
				{
					SendPropertyChanging();
	                
					_BankFeedRule = value;
					SendPropertyChanged("BankFeedRule");
                    if (value != null)
                    {
                        _BankFeedRuleId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _BankFeedRuleId = 0;
                    }

                    ((IEntityServices)this).ForceDetectChanges();				}
			}
		}

		
		/// <summary>Gets the RealID of the entity's PK-entity field, which can be used easily for databinding</summary>
		int IEntityServices.RealId
		{
			get { return _RecordID; }
		}

        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            // Each factory is called only for a slot that is still null, so services passed to the
            // constructor are kept and unused factories are never invoked.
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
		    // Writes the field directly, so unlike the RecordID setter it raises no events and
		    // triggers no change detection.
		    _RecordID = 0;
		}

	}
}
