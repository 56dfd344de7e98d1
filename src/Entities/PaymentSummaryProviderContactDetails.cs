/*
 * Maps one row of the PaymentSummaryProviderContactDetails table to an entity that raises change
 * events. It holds a contact's name, phone, fax, email, AbnWpn, file reference and address, plus
 * the set of ElectronicReportingSpecificationDataTemplate rows that point back to it. Every mapped
 * scalar setter skips equal values, raises PropertyChanging, stores the value, raises
 * PropertyChanged with the property name, then asks the IForceDetectChanges service to detect
 * changes. The three service fields start null or come from the two-argument constructor, are
 * filled by IEntityServices.SetServices and dropped by ClearServices; while a field is null, its
 * step does nothing. Clone builds a new instance through a protected copy constructor.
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
	[Table("PaymentSummaryProviderContactDetails")]
	public class PaymentSummaryProviderContactDetails : DatabaseEntityBase, IBusinessEntity, ICloneable<PaymentSummaryProviderContactDetails>
	{
	#region Field Declarations
	/// <summary>
	/// Primary key value; IEntityServices.RealId returns it, and ResetEntityId zeroes it without
	/// raising any event.
	/// </summary>
	private Int32 _RecordID;
		private Byte[] _ChangeCtr;
		private String _Name;
		private String _Phone;
		private String _Fax;
		private String _Email;
		private String _AbnWpn;
		private String _FileReference;
		private String _Address1;
		private String _Address2;
		private String _City;
		private String _State;
		private String _PostCode;
		private String _Country;
		/// <summary>
		/// Backing store for the navigation collection; the constructor fills it with a
		/// NotifyingHashSet wired to this entity's attach and detach handlers, and the setter may
		/// replace it with any ICollection or with null.
		/// </summary>
		private ICollection<ElectronicReportingSpecificationDataTemplate> _ElectronicReportingSpecificationDataTemplate;

		/// <summary>
		/// The three service fields are NonSerialized, so a deserialized copy has none of them
		/// until SetServices runs again.
		/// </summary>
		[NonSerialized]
		protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;

		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;

		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;

		/// <summary>
		/// One instance is shared by every PropertyChanging raise, and its property name is empty,
		/// so listeners cannot tell which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		#endregion
		
		#region Constructors
		/// <summary>
		/// Creates the navigation set so the collection getter does not return null on a fresh
		/// instance; both other constructors chain here first.
		/// </summary>
		public PaymentSummaryProviderContactDetails() {
		
			_ElectronicReportingSpecificationDataTemplate = new NotifyingHashSet<ElectronicReportingSpecificationDataTemplate>(this, attach_ElectronicReportingSpecificationDataTemplate, detach_ElectronicReportingSpecificationDataTemplate);
		}
		
		/// <summary>
		/// Takes the two loading services up front; ILazyLoader is the EF Core type that can be
		/// bound to a constructor parameter. IForceDetectChanges is not set here, so setters on
		/// such an instance do not force change detection until SetServices supplies it.
		/// </summary>
		public PaymentSummaryProviderContactDetails(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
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
				// Assigning the current value does nothing: if RecordID is already 5, setting 5
				// raises no events and forces no change detection.
				if(_RecordID != value)
				{
					// Changing is raised before the field is written and Changed after it, so
					// listeners see the old value first and the new one second; change detection
					// is forced last, once the field holds the new value.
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
				// Byte[] has no value equality, so != compares references: a new array with the
				// same bytes still raises both events and forces change detection, while editing
				// the current array in place is not seen by this setter.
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
		[Column("Name")]
		public String Name
		{
			get
			{
				return _Name; 
			}
			set
			{
				// String != compares by value and ordinally, so null to empty string, or a change
				// of case alone, counts as a change; StringLength is an annotation and this setter
				// neither trims nor rejects longer text.
				if(_Name != value)
				{
					SendPropertyChanging();
					_Name = value;
					SendPropertyChanged("Name");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		[StringLength(50)]
		[Column("Phone")]
		public String Phone
		{
			get
			{
				return _Phone; 
			}
			set
			{
				if(_Phone != value)
				{
					SendPropertyChanging();
					_Phone = value;
					SendPropertyChanged("Phone");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		[StringLength(50)]
		[Column("Fax")]
		public String Fax
		{
			get
			{
				return _Fax; 
			}
			set
			{
				if(_Fax != value)
				{
					SendPropertyChanging();
					_Fax = value;
					SendPropertyChanged("Fax");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		[StringLength(255)]
		[Column("Email")]
		public String Email
		{
			get
			{
				return _Email; 
			}
			set
			{
				if(_Email != value)
				{
					SendPropertyChanging();
					_Email = value;
					SendPropertyChanged("Email");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		[StringLength(50)]
		[Column("AbnWpn")]
		public String AbnWpn
		{
			get
			{
				return _AbnWpn; 
			}
			set
			{
				// The value is stored as given; this setter checks neither its format nor its
				// 50-character annotation.
				if(_AbnWpn != value)
				{
					SendPropertyChanging();
					_AbnWpn = value;
					SendPropertyChanged("AbnWpn");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		[StringLength(255)]
		[Column("FileReference")]
		public String FileReference
		{
			get
			{
				return _FileReference; 
			}
			set
			{
				if(_FileReference != value)
				{
					SendPropertyChanging();
					_FileReference = value;
					SendPropertyChanged("FileReference");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		[StringLength(255)]
		[Column("Address1")]
		public String Address1
		{
			get
			{
				return _Address1; 
			}
			set
			{
				if(_Address1 != value)
				{
					SendPropertyChanging();
					_Address1 = value;
					SendPropertyChanged("Address1");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		[StringLength(255)]
		[Column("Address2")]
		public String Address2
		{
			get
			{
				return _Address2; 
			}
			set
			{
				if(_Address2 != value)
				{
					SendPropertyChanging();
					_Address2 = value;
					SendPropertyChanged("Address2");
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
		[Column("PostCode")]
		public String PostCode
		{
			get
			{
				return _PostCode; 
			}
			set
			{
				if(_PostCode != value)
				{
					SendPropertyChanging();
					_PostCode = value;
					SendPropertyChanged("PostCode");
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
				// property name, before the load invoker gets the backing collection; either step
				// is skipped when its service is null.
				_LazyLoader?.Load(this, "ElectronicReportingSpecificationDataTemplate");
				_LoadInvoker?.Invoke(_ElectronicReportingSpecificationDataTemplate);
				return _ElectronicReportingSpecificationDataTemplate; 
			}
			set 
			{
				// Assigning raises neither PropertyChanging nor PropertyChanged, and only a
				// NotifyingHashSet gets this entity's services injected; a List, a plain HashSet
				// or null is stored without that wiring before change detection is forced.
				_ElectronicReportingSpecificationDataTemplate = value;
				(value as NotifyingHashSet<ElectronicReportingSpecificationDataTemplate>)?.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		/// <summary>
		/// Explicit interface member, reachable only through an IEntityServices reference, that
		/// reads the key's backing field.
		/// </summary>
		Int32 IEntityServices.RealId => _RecordID;
		#endregion

		#region Property Changing Event Members
		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;
		
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			// Handlers are excluded from serialization by the field-targeted NonSerialized
			// attribute, so a deserialized instance starts with no subscribers and the null check
			// skips the raise.
			if(this.PropertyChanging != null)
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if(this.PropertyChanged != null)
			{
				// Each raise allocates new event args carrying the name the setter passed.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion

		#region Related Entity Attach and Detach Event Handlers
		/// <summary>
		/// Handed to the NotifyingHashSet as its attach callback; it raises PropertyChanging on
		/// this entity and points the template's PaymentSummaryProviderContactDetails back here, so
		/// both sides of the link agree.
		/// </summary>
		private void attach_ElectronicReportingSpecificationDataTemplate(ElectronicReportingSpecificationDataTemplate entity)
		{
		  this.SendPropertyChanging();
		  entity.PaymentSummaryProviderContactDetails = this;
		}

		/// <summary>
		/// Detach callback: raises PropertyChanging and clears the template's back-reference to
		/// null.
		/// </summary>
		private void detach_ElectronicReportingSpecificationDataTemplate(ElectronicReportingSpecificationDataTemplate entity)
		{
		  this.SendPropertyChanging();
		  entity.PaymentSummaryProviderContactDetails = null;
		}
		#endregion

		#region IEntity members
		/// <summary>
		/// Fills only fields that are still null, so services set by the constructor or an earlier
		/// call are kept and their factories are not invoked; a factory returning null leaves the
		/// field null for a later call to retry. Each factory is invoked directly, so it must be
		/// non-null whenever its field is still null.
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
			// Afterwards the collection getter skips both loading steps and setters skip forced
			// change detection, while property events still fire.
			this._LazyLoader = null;
		    this._LoadInvoker = null;
		    this._ForceDetectChanges = null;
		}

		void IEntityServices.ForceDetectChanges()
		{
			// Does nothing while the service is absent: before SetServices, after ClearServices,
			// after deserialization, or after the two-argument constructor alone.
			this._ForceDetectChanges?.ForceDetectChanges();
		}

		void IEntityServices.ResetEntityId()
		{
			// Writes the field directly, bypassing the RecordID setter, so no events are raised
			// and change detection is not forced.
			this._RecordID = default;
		}
		#endregion


		#region ICloneable
        /// <summary>
        /// Chains to the parameterless constructor first, so the copy owns its own navigation set
        /// wired to its own handlers before CopyEntity, inherited from DatabaseEntityBase, copies
        /// from the source.
        /// </summary>
        protected PaymentSummaryProviderContactDetails(PaymentSummaryProviderContactDetails source) : this()
        {
            CopyEntity(source);
        }

        public PaymentSummaryProviderContactDetails Clone()
        {
            // Outside callers can only clone through this method, because the copy constructor is
            // protected.
            return new PaymentSummaryProviderContactDetails(this);
        }
        #endregion 
	}
}
