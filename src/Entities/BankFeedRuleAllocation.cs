/*
 * Represents one row of the BankFeedRuleAllocation table: one allocation line of a bank feed rule.
 * Each line gives an account, an optional job and tax code, a tax-inclusive flag, an allocation
 * type and value, a line number and a description. Every mapped setter follows one sequence:
 * return if the value is unchanged, raise PropertyChanging, store the value, raise PropertyChanged
 * with the property name, then call the injected change-detection service. AllocationValue also
 * checks the number against its SQL decimal size before anything is raised. The four private
 * navigation properties load their related entity on read and, on write, copy its RealId into the
 * matching foreign key field. Services come from the constructor or SetServices and are dropped by
 * ClearServices; any call to a missing service is skipped.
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
	/// Entity class which represents the entity 'BankFeedRuleAllocation'.<br />
	/// </summary>
	[Serializable]
	[Table("BankFeedRuleAllocation")]
	public class BankFeedRuleAllocation : IBusinessEntity, IEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices
	{
		/// <summary>
		/// One shared args object whose property name is String.Empty, so PropertyChanging handlers
		/// cannot tell which of the eleven mapped properties is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private Int32 _RecordID;
		private Byte[] _ChangeCtr;
		private Int32 _BankFeedRuleId;
		private Int32 _AccountId;
		/// <summary>
		/// JobId and TaxCodeId are nullable, so an allocation may have no job and no tax code,
		/// while AccountId and BankFeedRuleId fall back to 0 when their navigation is cleared.
		/// </summary>
		private Int32? _JobId;
		private Int32? _TaxCodeId;
		private Boolean _TaxInclusive;
		private Int32 _AllocationType;
		private Decimal _AllocationValue;
		private Int32 _LineNumber;
		private String _Description;
		/// <summary>
		/// Navigation fields and services are excluded from binary serialization, so a deserialized
		/// allocation has only its scalar values until services are set again.
		/// </summary>
		[NonSerialized]
		private Account _Account;
		[NonSerialized]
		private BankFeedRule _BankFeedRule;
		[NonSerialized]
		private Job _Job;
		[NonSerialized]
		private TaxCode _TaxCode;

		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;
        
        /// <summary>CTor</summary>
		public BankFeedRuleAllocation()
		{
			_Account = null;
			_BankFeedRule = null;
			_Job = null;
			_TaxCode = null;
		}
        
        /// <summary>CTor</summary>
		public BankFeedRuleAllocation(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
		    // Only the loader and invoker are stored; change detection stays off until SetServices
		    // supplies _ForceDetectChanges.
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

		/// <summary>The RecordID property of the Entity BankFeedRuleAllocation</summary>
		[MappedAttribute()]
		[Key]
		[Column("RecordID")]
		public Int32 RecordID
		{
			get { return _RecordID; }
			set
			{
				// The inequality guard means repeated assignment of the same key raises nothing
				// and does not trigger change detection.
				if (_RecordID != value)
				{
					SendPropertyChanging();
	                
					_RecordID = value;
					SendPropertyChanged("RecordID");
                    ((IEntityServices)this).ForceDetectChanges();				}
			}
		}

		/// <summary>The ChangeCtr property of the Entity BankFeedRuleAllocation</summary>
		[MappedAttribute()]
		[Timestamp]
		[Column("ChangeCtr")]
		public Byte[] ChangeCtr
		{
			get { return _ChangeCtr; }
			set
			{
				// Arrays compare by reference, so a new array holding identical bytes is still
				// treated as a change.
				if (_ChangeCtr != value)
				{
					SendPropertyChanging();
	                
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();				}
			}
		}

		/// <summary>The BankFeedRuleId property of the Entity BankFeedRuleAllocation</summary>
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

		/// <summary>The AccountId property of the Entity BankFeedRuleAllocation</summary>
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

		/// <summary>The JobId property of the Entity BankFeedRuleAllocation</summary>
		[MappedAttribute()]
		[Column("JobId")]
		public Int32? JobId
		{
			get { return _JobId; }
			set
			{
				
				// This is a lifted nullable comparison: null and 5 differ, and two nulls are
				// equal. So changing from null to 5 raises events, but assigning null over null
				// does not.
				if (_JobId != value)
				{
					SendPropertyChanging();
	                
					_JobId = value;
					SendPropertyChanged("JobId");
                    ((IEntityServices)this).ForceDetectChanges();				}
			}
		}

		/// <summary>The TaxCodeId property of the Entity BankFeedRuleAllocation</summary>
		[MappedAttribute()]
		[Column("TaxCodeId")]
		public Int32? TaxCodeId
		{
			get { return _TaxCodeId; }
			set
			{
				
				if (_TaxCodeId != value)
				{
					SendPropertyChanging();
	                
					_TaxCodeId = value;
					SendPropertyChanged("TaxCodeId");
                    ((IEntityServices)this).ForceDetectChanges();				}
			}
		}

		/// <summary>The TaxInclusive property of the Entity BankFeedRuleAllocation</summary>
		[MappedAttribute()]
		[Column("TaxInclusive")]
		public Boolean TaxInclusive
		{
			get { return _TaxInclusive; }
			set
			{
				if (_TaxInclusive != value)
				{
					SendPropertyChanging();
	                
					_TaxInclusive = value;
					SendPropertyChanged("TaxInclusive");
                    ((IEntityServices)this).ForceDetectChanges();				}
			}
		}

		/// <summary>The AllocationType property of the Entity BankFeedRuleAllocation</summary>
		[MappedAttribute()]
		[Column("AllocationType")]
		public Int32 AllocationType
		{
			get { return _AllocationType; }
			set
			{
				if (_AllocationType != value)
				{
					SendPropertyChanging();
	                
					_AllocationType = value;
					SendPropertyChanged("AllocationType");
                    ((IEntityServices)this).ForceDetectChanges();				}
			}
		}

		/// <summary>The AllocationValue property of the Entity BankFeedRuleAllocation</summary>
		[MappedAttribute()]
		[Column("AllocationValue")]
		public Decimal AllocationValue
		{
			get { return _AllocationValue; }
			set
			{
				if (_AllocationValue != value)
				{
					{
						// The converted result is discarded; the call only checks that the value
						// fits a SQL decimal of precision 19 and scale 6, and any exception is
						// rethrown as a HuxleyDataException with
						// FieldValueExceedsItsDBRestrictions. For example, 12345678901234 has 14
						// digits before the point, more than 19 − 6 = 13, so the setter throws and
						// the field keeps its old value.
						try { SqlDecimal.ConvertToPrecScale(value, 19, 6); }
						catch (Exception ex) { throw new HuxleyDataException(ExceptionCodes.FieldValueExceedsItsDBRestrictions, ex); }
					}

					// Validation runs before PropertyChanging, so a rejected value raises no
					// events and leaves the entity unchanged.
					SendPropertyChanging();
	                
					_AllocationValue = value;
					SendPropertyChanged("AllocationValue");
                    ((IEntityServices)this).ForceDetectChanges();				}
			}
		}

		/// <summary>The LineNumber property of the Entity BankFeedRuleAllocation</summary>
		[MappedAttribute()]
		[Column("LineNumber")]
		public Int32 LineNumber
		{
			get { return _LineNumber; }
			set
			{
				if (_LineNumber != value)
				{
					SendPropertyChanging();
	                
					_LineNumber = value;
					SendPropertyChanged("LineNumber");
                    ((IEntityServices)this).ForceDetectChanges();				}
			}
		}

		/// <summary>The Description property of the Entity BankFeedRuleAllocation</summary>
		[MappedAttribute()]
		[StringLength(1000)]
		[Column("Description")]
		public String Description
		{
			get { return _Description; }
			set
			{
				// Strings compare by value here; the 1000-character StringLength limit is not
				// checked by this setter.
				if (_Description != value)
				{
					SendPropertyChanging();
	                
					_Description = value;
					SendPropertyChanged("Description");
                    ((IEntityServices)this).ForceDetectChanges();				}
			}
		}

		/// <summary>This property is the related entity instance for the FK_BankFeedRuleAllocation_Account relation</summary>
		[MappedAttribute()]
		private Account Account
		{
			get
			{
			    // Requests loading of the Account navigation, passes the current field to the load
			    // invoker, and returns the field; without services it simply returns the field as
			    // it stands.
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
                    // The setter writes _AccountId directly rather than through AccountId, so only
                    // the Account notification is raised; a null account leaves the key at 0.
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
		
		/// <summary>This property is the related entity instance for the FK_BankFeedRuleAllocation_BankFeedRule relation</summary>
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
		
		/// <summary>This property is the related entity instance for the FK_BankFeedRuleAllocation_Job relation</summary>
		[MappedAttribute()]
		private Job Job
		{
			get
			{
			    _LazyLoader?.Load(this, "Job");
			    _LoadInvoker?.Invoke(_Job);
	            return _Job;
			}
			set
			{
				if (_Job != value)
				{
					SendPropertyChanging();
	                
					_Job = value;
					SendPropertyChanged("Job");
                    if (value != null)
                    {
                        _JobId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        // Job is optional, so clearing it sets JobId to null rather than 0; the
                        // TaxCode setter below follows the same rule.
                        _JobId = null;
                    }

                    ((IEntityServices)this).ForceDetectChanges();				}
			}
		}
		
		/// <summary>This property is the related entity instance for the FK_BankFeedRuleAllocation_TaxCode relation</summary>
		[MappedAttribute()]
		private TaxCode TaxCode
		{
			get
			{
			    _LazyLoader?.Load(this, "TaxCode");
			    _LoadInvoker?.Invoke(_TaxCode);
	            return _TaxCode;
			}
			set
			{
				if (_TaxCode != value)
				{
					SendPropertyChanging();
	                
					_TaxCode = value;
					SendPropertyChanged("TaxCode");
                    if (value != null)
                    {
                        _TaxCodeId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _TaxCodeId = null;
                    }

                    ((IEntityServices)this).ForceDetectChanges();				}
			}
		}

		
		/// <summary>Gets the RealID of the entity's PK-entity field, which can be used easily for databinding</summary>
		int IEntityServices.RealId
		{
			// Returns this entity's own RecordID, which is 0 for an instance that has not yet been
			// given a key.
			get { return _RecordID; }
		}

        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            // A service already present, for example from the two-argument constructor, is never
            // replaced; a factory runs only when its slot is null.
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
            // After clearing, lazy loading, load invocation and change detection all become no-ops
            // until SetServices supplies new services.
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
		    // Bypasses the RecordID setter, so resetting the key raises no property events and
		    // does not force change detection.
		    _RecordID = 0;
		}
	}
}
