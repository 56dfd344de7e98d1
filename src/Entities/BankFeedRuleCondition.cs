/*
 * Represents one row of the BankFeedRuleCondition table: one condition of a bank feed rule. It
 * holds two integer codes, CriteriaField and CriteriaMatch, and a text CriteriaValue declared with
 * a length of 255. Setters share one sequence: skip an unchanged value, raise PropertyChanging,
 * store the value, raise PropertyChanged with the name, then call the injected change-detection
 * service. The single private navigation property loads its BankFeedRule on demand and, when
 * assigned, copies that rule's RealId into BankFeedRuleId. The lazy loader, load invoker and
 * change-detection service come from the constructor or SetServices and are removed by
 * ClearServices.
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
	/// Entity class which represents the entity 'BankFeedRuleCondition'.<br />
	/// </summary>
	[Serializable]
	[Table("BankFeedRuleCondition")]
	public class BankFeedRuleCondition : IBusinessEntity, IEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices
	{
		/// <summary>
		/// One args object with an empty property name, shared by every instance, so
		/// PropertyChanging handlers do not learn which property is changing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private Int32 _RecordID;
		private Byte[] _ChangeCtr;
		private Int32 _BankFeedRuleId;
		private Int32 _CriteriaField;
		private Int32 _CriteriaMatch;
		private String _CriteriaValue;
		/// <summary>
		/// The related rule and the services are not serialized, so after deserialization the
		/// navigation is null and services must be set again.
		/// </summary>
		[NonSerialized]
		private BankFeedRule _BankFeedRule;

		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;
        
        /// <summary>CTor</summary>
		public BankFeedRuleCondition()
		{
			_BankFeedRule = null;
		}
        
        /// <summary>CTor</summary>
		public BankFeedRuleCondition(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
		    // Chains to the parameterless constructor first; _ForceDetectChanges is not set here
		    // and stays null until SetServices runs.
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
			// With no subscribers the method does nothing; the name passed by each setter is the
			// one listeners receive.
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>The RecordID property of the Entity BankFeedRuleCondition</summary>
		[MappedAttribute()]
		[Key]
		[Column("RecordID")]
		public Int32 RecordID
		{
			get { return _RecordID; }
			set
			{
				// Unchanged values exit before any event, so assigning the same key twice notifies
				// listeners only once.
				if (_RecordID != value)
				{
					SendPropertyChanging();
	                
					_RecordID = value;
					SendPropertyChanged("RecordID");
                    ((IEntityServices)this).ForceDetectChanges();				}
			}
		}

		/// <summary>The ChangeCtr property of the Entity BankFeedRuleCondition</summary>
		[MappedAttribute()]
		[Timestamp]
		[Column("ChangeCtr")]
		public Byte[] ChangeCtr
		{
			get { return _ChangeCtr; }
			set
			{
				// Reference comparison on byte arrays: a fresh array with equal contents still
				// raises both events.
				if (_ChangeCtr != value)
				{
					SendPropertyChanging();
	                
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();				}
			}
		}

		/// <summary>The BankFeedRuleId property of the Entity BankFeedRuleCondition</summary>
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

		/// <summary>The CriteriaField property of the Entity BankFeedRuleCondition</summary>
		[MappedAttribute()]
		[Column("CriteriaField")]
		public Int32 CriteriaField
		{
			get { return _CriteriaField; }
			set
			{
				if (_CriteriaField != value)
				{
					SendPropertyChanging();
	                
					_CriteriaField = value;
					SendPropertyChanged("CriteriaField");
                    ((IEntityServices)this).ForceDetectChanges();				}
			}
		}

		/// <summary>The CriteriaMatch property of the Entity BankFeedRuleCondition</summary>
		[MappedAttribute()]
		[Column("CriteriaMatch")]
		public Int32 CriteriaMatch
		{
			get { return _CriteriaMatch; }
			set
			{
				if (_CriteriaMatch != value)
				{
					SendPropertyChanging();
	                
					_CriteriaMatch = value;
					SendPropertyChanged("CriteriaMatch");
                    ((IEntityServices)this).ForceDetectChanges();				}
			}
		}

		/// <summary>The CriteriaValue property of the Entity BankFeedRuleCondition</summary>
		[MappedAttribute()]
		[StringLength(255)]
		[Column("CriteriaValue")]
		public String CriteriaValue
		{
			get { return _CriteriaValue; }
			set
			{
				// String inequality compares contents, and the 255-character StringLength limit is
				// not enforced by this setter.
				if (_CriteriaValue != value)
				{
					SendPropertyChanging();
	                
					_CriteriaValue = value;
					SendPropertyChanged("CriteriaValue");
                    ((IEntityServices)this).ForceDetectChanges();				}
			}
		}

		/// <summary>This property is the related entity instance for the FK_BankFeedRuleCondition_BankFeedRule relation</summary>
		[MappedAttribute()]
		private BankFeedRule BankFeedRule
		{
			get
			{
			    // Triggers lazy loading of BankFeedRule, passes _BankFeedRule to the load invoker,
			    // then returns it; with no services it returns the field, null after construction.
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
                    // The setter writes _BankFeedRuleId directly, so no BankFeedRuleId
                    // notification is raised; assigning null sets the key to 0.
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
            // Fills only the empty slots, so services given to the constructor survive and their
            // factories are not called.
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
            // Once cleared, the navigation getter and ForceDetectChanges skip their service calls
            // until SetServices is called again.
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
		    // Sets the key field without going through the setter, so no events fire and change
		    // detection is not forced.
		    _RecordID = 0;
		}
	}
}
