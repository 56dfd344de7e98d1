/*
 * Maps a payment summary company contact row, with name, phone, fax, email, AbnWpn, AbnBranch and
 * authorized signatory, to an entity whose setters raise PropertyChanging and PropertyChanged and
 * then request change detection, but only when the new value differs. Its collection of
 * ElectronicReportingSpecificationDataTemplate children is wired so that attaching or detaching a
 * child sets or clears the child's back-reference to this record. Reads of that collection go
 * through the lazy loader and load invoker the entity holds. These, along with the
 * change-detection service, are set by the deserialization constructor or SetServices and cleared
 * by ClearServices, and Clone builds a new instance through CopyEntity.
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
    [Table("PaymentSummaryCompanyContactDetails")]
    public class PaymentSummaryCompanyContactDetails : DatabaseEntityBase, IBusinessEntity, INotifyPropertyChanging, ICloneable<PaymentSummaryCompanyContactDetails>
    {
        private int _RecordID;
        private byte[] _ChangeCtr;
        private string _Name;
        private string _Phone;
        private string _Fax;
        private string _Email;
        private string _AbnWpn;
        private int _AbnBranch;
        private string _AuthorizedSignatory;
        private ICollection<ElectronicReportingSpecificationDataTemplate> _ElectronicReportingSpecificationDataTemplate;
        /// <summary>
        /// Creates the child set with this entity and the attach and detach callbacks, so the set
        /// exists before any loader is available; every other constructor chains here first.
        /// </summary>
        public PaymentSummaryCompanyContactDetails()
        {
            _ElectronicReportingSpecificationDataTemplate = new NotifyingHashSet<ElectronicReportingSpecificationDataTemplate>(this, attach_ElectronicReportingSpecificationDataTemplate, detach_ElectronicReportingSpecificationDataTemplate);
        }

        #region deserialization constructor
        /// <summary>
        /// Storing the loader and invoker here means a later SetServices keeps them and invokes
        /// only the change-detection factory.
        /// </summary>
        public PaymentSummaryCompanyContactDetails(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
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
                // An equal value is ignored; otherwise the order is changing event, store, changed
                // event with the name, then change detection, and every mapped setter below
                // repeats it.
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
                // Arrays are compared by reference, so replacing the counter with an equal copy
                // still fires both events.
                if (_ChangeCtr != value)
                {
                    SendPropertyChanging();
                    _ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        [MappedAttribute]
        [StringLength(255)]
        [Column("Name")]
        public string Name
        {
            get { return _Name; }
            set
            {
                if (_Name != value)
                {
                    SendPropertyChanging();
                    _Name = value;
                    SendPropertyChanged("Name");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        /// <summary>
        /// The 50-character limit is an annotation only; the setter stores a longer value as it is
        /// and does not check the length.
        /// </summary>
        [MappedAttribute]
        [StringLength(50)]
        [Column("Phone")]
        public string Phone
        {
            get { return _Phone; }
            set
            {
                if (_Phone != value)
                {
                    SendPropertyChanging();
                    _Phone = value;
                    SendPropertyChanged("Phone");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        [MappedAttribute]
        [StringLength(50)]
        [Column("Fax")]
        public string Fax
        {
            get { return _Fax; }
            set
            {
                if (_Fax != value)
                {
                    SendPropertyChanging();
                    _Fax = value;
                    SendPropertyChanged("Fax");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        [MappedAttribute]
        [StringLength(255)]
        [Column("Email")]
        public string Email
        {
            get { return _Email; }
            set
            {
                if (_Email != value)
                {
                    SendPropertyChanging();
                    _Email = value;
                    SendPropertyChanged("Email");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        [MappedAttribute]
        [StringLength(50)]
        [Column("AbnWpn")]
        public string AbnWpn
        {
            get { return _AbnWpn; }
            set
            {
                if (_AbnWpn != value)
                {
                    SendPropertyChanging();
                    _AbnWpn = value;
                    SendPropertyChanged("AbnWpn");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        /// <summary>
        /// On a new entity AbnBranch is 0 until it is assigned, since the column is a plain int.
        /// </summary>
        [MappedAttribute]
        [Column("AbnBranch")]
        public int AbnBranch
        {
            get { return _AbnBranch; }
            set
            {
                if (_AbnBranch != value)
                {
                    SendPropertyChanging();
                    _AbnBranch = value;
                    SendPropertyChanged("AbnBranch");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        [MappedAttribute]
        [StringLength(255)]
        [Column("AuthorizedSignatory")]
        public string AuthorizedSignatory
        {
            get { return _AuthorizedSignatory; }
            set
            {
                if (_AuthorizedSignatory != value)
                {
                    SendPropertyChanging();
                    _AuthorizedSignatory = value;
                    SendPropertyChanged("AuthorizedSignatory");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        #endregion
        
        #region navigation properties
        [MappedAttribute]
        public ICollection<ElectronicReportingSpecificationDataTemplate> ElectronicReportingSpecificationDataTemplate
        {
            get
            {
                // Each read first asks the lazy loader to load the navigation named
                // ElectronicReportingSpecificationDataTemplate, then passes the backing collection
                // to the invoker; with neither service, the current set is returned as it is.
                if (_LazyLoader != null)
                    _LazyLoader.Load(this, "ElectronicReportingSpecificationDataTemplate");

                if (_LoadInvoker != null)
                    _LoadInvoker.Invoke(_ElectronicReportingSpecificationDataTemplate);

                return _ElectronicReportingSpecificationDataTemplate;
            }
            // The value is stored as given, null included; services are injected only into a
            // NotifyingHashSet, and no property change event is raised.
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
        /// Event fields are excluded from serialization, so a deserialized copy starts with no
        /// subscribers.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;        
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
        /// <summary>
        /// These are shared static args with an empty name, so a PropertyChanging listener cannot
        /// tell which property is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        /// <summary>
        /// Raises this record's changing event before setting the child's
        /// PaymentSummaryCompanyContactDetails to this record; detach below does the same but sets
        /// it to null.
        /// </summary>
        private void attach_ElectronicReportingSpecificationDataTemplate(ElectronicReportingSpecificationDataTemplate entity)
        {
            SendPropertyChanging();
            entity.PaymentSummaryCompanyContactDetails = this;
        }
        
        private void detach_ElectronicReportingSpecificationDataTemplate(ElectronicReportingSpecificationDataTemplate entity)
        {
            SendPropertyChanging();
            entity.PaymentSummaryCompanyContactDetails = null;
        }

        #region IEntityServices
        
        /// <summary>
        /// Each service is fetched from its factory only if its slot is empty, so calling this
        /// twice leaves the first services in place; ClearServices must run first to replace them.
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
        /// After this, loading on read and change detection stop until SetServices runs again.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        void IEntityServices.ForceDetectChanges()
        {
            if (_ForceDetectChanges != null)
            {
                _ForceDetectChanges.ForceDetectChanges();
            }
        }
        
        /// <summary>
        /// Zeroes the key field without going through the setter, so no events fire and change
        /// detection is not requested.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = 0;
        }
        #endregion
        #endregion

        [field: NonSerialized()]
        protected ILazyLoader _LazyLoader;

        [field: NonSerialized]
        protected ILoadInvoker _LoadInvoker;

        [field: NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        /// <summary>
        /// Returns the raw key field, the same value RecordID exposes.
        /// </summary>
        int IEntityServices.RealId
        {
            get {return _RecordID; }
        }        
        #region cloning ctor
        /// <summary>
        /// Builds on the parameterless constructor, so the clone has its own child set and
        /// callbacks before CopyEntity runs with the other instance.
        /// </summary>
        protected PaymentSummaryCompanyContactDetails(PaymentSummaryCompanyContactDetails other)
            : this()
        {
            this.CopyEntity(other);
        }
        #endregion

        /// <summary>
        /// Returns a new instance through the protected cloning constructor, typed as this class
        /// through ICloneable.
        /// </summary>
        public PaymentSummaryCompanyContactDetails Clone()
        {
            return new PaymentSummaryCompanyContactDetails(this);
        }
    }
}
