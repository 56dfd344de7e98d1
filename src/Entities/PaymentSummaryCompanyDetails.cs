/*
 * Maps a company details row, with company and trading names, two street address lines, city,
 * state, postcode and country, to a change-notifying entity. Every setter ignores an equal value
 * and otherwise raises PropertyChanging, stores, raises PropertyChanged with the property name and
 * asks the change-detection service to run. A set of ElectronicReportingSpecificationDataTemplate
 * children hangs off it, with attach and detach callbacks that keep each child's
 * PaymentSummaryCompanyDetails pointing here or clear it. Lazy loading, the load invoker and
 * change detection depend on services given by the deserialization constructor or SetServices and
 * removed by ClearServices.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    
    [Serializable()]
    [Table("PaymentSummaryCompanyDetails")]
    public class PaymentSummaryCompanyDetails : DatabaseEntityBase, IBusinessEntity, INotifyPropertyChanging, ICloneable<PaymentSummaryCompanyDetails>
    {
        private int _RecordID;
        private byte[] _ChangeCtr;
        private string _CompanyName;
        private string _TradingName;
        private string _StreetAddress1;
        private string _StreetAddress2;
        private string _City;
        private string _State;
        private string _Postcode;
        private string _Country;
        private ICollection<ElectronicReportingSpecificationDataTemplate> _ElectronicReportingSpecificationDataTemplate;
        /// <summary>
        /// Only the child set is created here, with no handler subscribed to the entity's own
        /// events; the other two constructors chain here first.
        /// </summary>
        public PaymentSummaryCompanyDetails()
        {
            _ElectronicReportingSpecificationDataTemplate = new NotifyingHashSet<ElectronicReportingSpecificationDataTemplate>(this, attach_ElectronicReportingSpecificationDataTemplate, detach_ElectronicReportingSpecificationDataTemplate);
        }

        #region deserialization constructor
        /// <summary>
        /// Stores the loader and invoker but no change-detection service, so until SetServices
        /// supplies one, property writes raise their events while the detection calls do nothing.
        /// </summary>
        public PaymentSummaryCompanyDetails(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
        #endregion

        #region entity properties
        [MappedAttribute]
        [Key]
        [Column("RecordID")]
        public int RecordID
        {
            get { return _RecordID; }
            set
            {
                // Assigning the same key does nothing; a different key notifies and then requests
                // change detection, as every setter here does.
                if (_RecordID != value)
                {
                    SendPropertyChanging();
                    _RecordID = value;
                    SendPropertyChanged("RecordID");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        [MappedAttribute]
        [Timestamp]
        [Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get { return _ChangeCtr; }
            set
            {
                // Reference comparison on the array: an equal copy of the counter still counts as
                // a change.
                if (_ChangeCtr != value)
                {
                    SendPropertyChanging();
                    _ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        /// <summary>
        /// Every string column in this type carries a 255-character annotation, which the setters
        /// do not enforce.
        /// </summary>
        [MappedAttribute]
        [StringLength(255)]
        [Column("CompanyName")]
        public string CompanyName
        {
            get { return _CompanyName; }
            set
            {
                // String != compares contents, so assigning an equal string raises nothing, while
                // going from null to an empty string counts as a change.
                if (_CompanyName != value)
                {
                    SendPropertyChanging();
                    _CompanyName = value;
                    SendPropertyChanged("CompanyName");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        [MappedAttribute]
        [StringLength(255)]
        [Column("TradingName")]
        public string TradingName
        {
            get { return _TradingName; }
            set
            {
                if (_TradingName != value)
                {
                    SendPropertyChanging();
                    _TradingName = value;
                    SendPropertyChanged("TradingName");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        [MappedAttribute]
        [StringLength(255)]
        [Column("StreetAddress1")]
        public string StreetAddress1
        {
            get { return _StreetAddress1; }
            set
            {
                if (_StreetAddress1 != value)
                {
                    SendPropertyChanging();
                    _StreetAddress1 = value;
                    SendPropertyChanged("StreetAddress1");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        [MappedAttribute]
        [StringLength(255)]
        [Column("StreetAddress2")]
        public string StreetAddress2
        {
            get { return _StreetAddress2; }
            set
            {
                if (_StreetAddress2 != value)
                {
                    SendPropertyChanging();
                    _StreetAddress2 = value;
                    SendPropertyChanged("StreetAddress2");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        [MappedAttribute]
        [StringLength(255)]
        [Column("City")]
        public string City
        {
            get { return _City; }
            set
            {
                if (_City != value)
                {
                    SendPropertyChanging();
                    _City = value;
                    SendPropertyChanged("City");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        [MappedAttribute]
        [StringLength(255)]
        [Column("State")]
        public string State
        {
            get { return _State; }
            set
            {
                if (_State != value)
                {
                    SendPropertyChanging();
                    _State = value;
                    SendPropertyChanged("State");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        [MappedAttribute]
        [StringLength(255)]
        [Column("Postcode")]
        public string Postcode
        {
            get { return _Postcode; }
            set
            {
                if (_Postcode != value)
                {
                    SendPropertyChanging();
                    _Postcode = value;
                    SendPropertyChanged("Postcode");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        [MappedAttribute]
        [StringLength(255)]
        [Column("Country")]
        public string Country
        {
            get { return _Country; }
            set
            {
                if (_Country != value)
                {
                    SendPropertyChanging();
                    _Country = value;
                    SendPropertyChanged("Country");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        #endregion
        
        #region navigation properties
        [MappedAttribute]
        public ICollection<ElectronicReportingSpecificationDataTemplate> ElectronicReportingSpecificationDataTemplate
        {
            // Loading happens on every access, not once: the lazy loader is called with the
            // navigation name each time, then the invoker gets the backing set, and a missing
            // service is skipped.
            get
            {
                if (_LazyLoader != null)
                    _LazyLoader.Load(this, "ElectronicReportingSpecificationDataTemplate");

                if (_LoadInvoker != null)
                    _LoadInvoker.Invoke(_ElectronicReportingSpecificationDataTemplate);

                return _ElectronicReportingSpecificationDataTemplate;
            }
            // Whatever collection is assigned becomes the backing field; only a NotifyingHashSet
            // receives this entity's services, and the assignment requests change detection but
            // raises no property events.
            set
            {
                _ElectronicReportingSpecificationDataTemplate = value;
                
                var trackable = value as NotifyingHashSet<ElectronicReportingSpecificationDataTemplate>;
                trackable?.InjectEntityServices(this);
                
                ((IEntityServices)this).ForceDetectChanges();
            }
        }
        #endregion

        #region interface members
        /// <summary>
        /// Both events are marked not to serialize, so their subscribers are not carried into a
        /// serialized copy.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;        
        /// <summary>
        /// Raised before each change with the shared empty-name args, so listeners get no property
        /// name here; the name is sent only by PropertyChanged.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
            {
                PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((PropertyChanged != null))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        /// <summary>
        /// Hooked into the child set at construction; raises this record's PropertyChanging, then
        /// sets the child's PaymentSummaryCompanyDetails to this record.
        /// </summary>
        private void attach_ElectronicReportingSpecificationDataTemplate(ElectronicReportingSpecificationDataTemplate entity)
        {
            SendPropertyChanging();
            entity.PaymentSummaryCompanyDetails = this;
        }
        
        /// <summary>
        /// Clears the child's PaymentSummaryCompanyDetails after raising PropertyChanging on this
        /// record.
        /// </summary>
        private void detach_ElectronicReportingSpecificationDataTemplate(ElectronicReportingSpecificationDataTemplate entity)
        {
            SendPropertyChanging();
            entity.PaymentSummaryCompanyDetails = null;
        }

        #region IEntityServices
        
        /// <summary>
        /// A factory is invoked only for a slot that is still null; for example, after the
        /// deserialization constructor only the change-detection factory runs.
        /// </summary>
        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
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
        
        /// <summary>
        /// Nulls all three services, so later collection reads skip loading and setters skip change
        /// detection.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        /// <summary>
        /// Forwards to the service when one is set; without one, the setters' calls are silent
        /// no-ops.
        /// </summary>
        void IEntityServices.ForceDetectChanges()
        {
            if (_ForceDetectChanges != null)
            {
                _ForceDetectChanges.ForceDetectChanges();
            }
        }
        
        /// <summary>
        /// Sets the key field to 0 directly, bypassing RecordID's setter, so nothing is notified
        /// and no detection is requested.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = 0;
        }
        #endregion
        #endregion

        /// <summary>
        /// These services are not serialized and must be set again through SetServices after
        /// deserialization.
        /// </summary>
        [field: NonSerialized()]
        protected ILazyLoader _LazyLoader;

        [field: NonSerialized]
        protected ILoadInvoker _LoadInvoker;

        [field: NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        /// <summary>
        /// Exposes the stored key through the interface without going through the public property.
        /// </summary>
        int IEntityServices.RealId
        {
            get {return _RecordID; }
        }        
        #region cloning ctor
        /// <summary>
        /// Chains to the parameterless constructor so the copy has its own child set wired to
        /// itself, then hands the source to CopyEntity.
        /// </summary>
        protected PaymentSummaryCompanyDetails(PaymentSummaryCompanyDetails source)
            : this()
        {
            this.CopyEntity(source);
        }
        #endregion

        /// <summary>
        /// Produces a new instance through the protected cloning constructor.
        /// </summary>
        public PaymentSummaryCompanyDetails Clone()
        {
            return new PaymentSummaryCompanyDetails(this);
        }
    }
}
