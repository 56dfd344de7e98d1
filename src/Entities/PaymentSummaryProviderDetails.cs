/*
 * Maps one row of the PaymentSummaryProviderDetails table to an entity holding a company name and
 * a street address, plus the set of ElectronicReportingSpecificationDataTemplate rows that point
 * back to it. Each scalar setter ignores equal values and otherwise raises PropertyChanging,
 * stores the value, raises PropertyChanged with the property name and forces change detection.
 * Lazy loading, the load invoker and change detection go through three service fields that
 * SetServices fills and ClearServices empties; a null service makes its step a no-op.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.ComponentModel;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.Utilities.Collections;
    using VALNEVIK.Huxley.Utilities.Context;
    using VALNEVIK.Huxley.BusinessLayer.Core;

	[Serializable]
	[Table("PaymentSummaryProviderDetails")]
	public class PaymentSummaryProviderDetails : DatabaseEntityBase, IBusinessEntity, ICloneable<PaymentSummaryProviderDetails>
	{
	#region Field Declarations
	/// <summary>
	/// Primary key; IEntityServices.RealId returns it, and ResetEntityId zeroes it without events.
	/// </summary>
	private Int32 _RecordID;
		private Byte[] _ChangeCtr;
		private String _CompanyName;
		private String _StreetAddress1;
		private String _StreetAddress2;
		private String _City;
		private String _State;
		private String _Postcode;
		private String _Country;
		/// <summary>
		/// Starts as a NotifyingHashSet wired to this entity's attach and detach handlers; the
		/// setter can replace it with any ICollection or with null.
		/// </summary>
		private ICollection<ElectronicReportingSpecificationDataTemplate> _ElectronicReportingSpecificationDataTemplate;

		[NonSerialized]
		protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;

		/// <summary>
		/// NonSerialized, like the other two service fields, so deserialized copies need
		/// SetServices again.
		/// </summary>
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;

		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;

		/// <summary>
		/// Shared by all PropertyChanging raises, with an empty property name.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		#endregion
		
		#region Constructors
		public PaymentSummaryProviderDetails() {
		
			_ElectronicReportingSpecificationDataTemplate = new NotifyingHashSet<ElectronicReportingSpecificationDataTemplate>(this, attach_ElectronicReportingSpecificationDataTemplate, detach_ElectronicReportingSpecificationDataTemplate);
		}
		
		/// <summary>
		/// Leaves IForceDetectChanges null, so until SetServices runs, setters raise events but do
		/// not force change detection.
		/// </summary>
		public PaymentSummaryProviderDetails(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		#endregion

		#region Public Properties
		[Mapped]
		[Key]
		[Column("RecordID")]
		public Int32 RecordID
		{
			get
			{
				return _RecordID; 
			}
			set
			{
				// An equal value returns early: no events, no change detection.
				if(_RecordID != value)
				{
					SendPropertyChanging();
					_RecordID = value;
					SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		[Timestamp]
		[Column("ChangeCtr")]
		public Byte[] ChangeCtr
		{
			get
			{
				return _ChangeCtr; 
			}
			set
			{
				// References are compared, so a new array with identical bytes counts as a change,
				// while an in-place edit of the current array does not.
				if(_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		[StringLength(255)]
		[Column("CompanyName")]
		public String CompanyName
		{
			get
			{
				return _CompanyName; 
			}
			set
			{
				// String comparison is ordinal by value: "Acme" to "ACME", or null to empty
				// string, raises both events.
				if(_CompanyName != value)
				{
					SendPropertyChanging();
					_CompanyName = value;
					SendPropertyChanged("CompanyName");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		[StringLength(255)]
		[Column("StreetAddress1")]
		public String StreetAddress1
		{
			get
			{
				return _StreetAddress1; 
			}
			set
			{
				if(_StreetAddress1 != value)
				{
					SendPropertyChanging();
					_StreetAddress1 = value;
					SendPropertyChanged("StreetAddress1");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		[StringLength(255)]
		[Column("StreetAddress2")]
		public String StreetAddress2
		{
			get
			{
				return _StreetAddress2; 
			}
			set
			{
				if(_StreetAddress2 != value)
				{
					SendPropertyChanging();
					_StreetAddress2 = value;
					SendPropertyChanged("StreetAddress2");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		[StringLength(255)]
		[Column("City")]
		public String City
		{
			get
			{
				return _City; 
			}
			set
			{
				if(_City != value)
				{
					SendPropertyChanging();
					_City = value;
					SendPropertyChanged("City");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		[StringLength(255)]
		[Column("State")]
		public String State
		{
			get
			{
				return _State; 
			}
			set
			{
				if(_State != value)
				{
					SendPropertyChanging();
					_State = value;
					SendPropertyChanged("State");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		[StringLength(255)]
		[Column("Postcode")]
		public String Postcode
		{
			get
			{
				return _Postcode; 
			}
			set
			{
				if(_Postcode != value)
				{
					SendPropertyChanging();
					_Postcode = value;
					SendPropertyChanged("Postcode");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		[StringLength(255)]
		[Column("Country")]
		public String Country
		{
			get
			{
				return _Country; 
			}
			set
			{
				if(_Country != value)
				{
					SendPropertyChanging();
					_Country = value;
					SendPropertyChanged("Country");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
			
		[Mapped]
		public ICollection<ElectronicReportingSpecificationDataTemplate> ElectronicReportingSpecificationDataTemplate
		{
			get 
			{
				// The lazy loader loads the navigation named by this string, which must match the
				// property name, before the load invoker sees the backing set; each step is
				// skipped when its service is null.
				_LazyLoader?.Load(this, "ElectronicReportingSpecificationDataTemplate");
				_LoadInvoker?.Invoke(_ElectronicReportingSpecificationDataTemplate);
				return _ElectronicReportingSpecificationDataTemplate; 
			}
			set 
			{
				// Raises no property events; only a NotifyingHashSet gets this entity's services
				// injected before change detection is forced.
				_ElectronicReportingSpecificationDataTemplate = value;
				(value as NotifyingHashSet<ElectronicReportingSpecificationDataTemplate>)?.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		Int32 IEntityServices.RealId => _RecordID;
		#endregion

		#region Property Changing Event Members
		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;
		
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if(this.PropertyChanging != null)
			{
				// Called before every change, including adds and removals through the attach and
				// detach handlers.
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if(this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion

		#region Related Entity Attach and Detach Event Handlers
		/// <summary>
		/// Attach callback given to the NotifyingHashSet; it raises PropertyChanging and sets the
		/// template's PaymentSummaryProviderDetails to this entity.
		/// </summary>
		private void attach_ElectronicReportingSpecificationDataTemplate(ElectronicReportingSpecificationDataTemplate entity)
		{
		  this.SendPropertyChanging();
		  entity.PaymentSummaryProviderDetails = this;
		}

		/// <summary>
		/// Detach callback; it clears the template's back-reference to null.
		/// </summary>
		private void detach_ElectronicReportingSpecificationDataTemplate(ElectronicReportingSpecificationDataTemplate entity)
		{
		  this.SendPropertyChanging();
		  entity.PaymentSummaryProviderDetails = null;
		}
		#endregion

		#region IEntity members
		/// <summary>
		/// Invokes a factory only for a field that is still null, so existing services survive; a
		/// factory that returns null leaves its field open for a later call.
		/// </summary>
		void IEntityServices.SetServices(Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			if (this._LazyLoader == null)
			{
				this._LazyLoader = lazyLoader.Invoke();
			}

		    if (this._LoadInvoker == null)
		    {
		        this._LoadInvoker = loadInvoker.Invoke();
		    }

		    if (this._ForceDetectChanges == null)
		    {
		        this._ForceDetectChanges = forceDetectChanges.Invoke();
		    }
		}

		void IEntityServices.ClearServices()
		{
			// After clearing, both loading steps and forced change detection are skipped until
			// SetServices runs again.
			this._LazyLoader = null;
		    this._LoadInvoker = null;
		    this._ForceDetectChanges = null;
		}

		void IEntityServices.ForceDetectChanges()
		{
			this._ForceDetectChanges?.ForceDetectChanges();
		}

		void IEntityServices.ResetEntityId()
		{
			// Bypasses the RecordID setter, so no events or change detection follow.
			this._RecordID = default;
		}
		#endregion


		#region ICloneable
        /// <summary>
        /// Calls this() first so the copy gets its own navigation set and handlers before
        /// CopyEntity copies from the source.
        /// </summary>
        protected PaymentSummaryProviderDetails(PaymentSummaryProviderDetails source) : this()
        {
            CopyEntity(source);
        }

        public PaymentSummaryProviderDetails Clone()
        {
            return new PaymentSummaryProviderDetails(this);
        }
        #endregion 
	}
}
