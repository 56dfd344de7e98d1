/*
 * Maps a payment method row, with its key, concurrency counter, numeric method type and
 * description, to an entity whose setters raise change notifications and request change detection
 * whenever a column value actually changes. Its payment-details collection keeps each child's
 * back-reference to this method in step through attach and detach callbacks. Reads of that
 * collection go through whatever lazy loader and load invoker the entity holds, and these arrive
 * by constructor or SetServices and are dropped by ClearServices. OnLoaded snapshots the
 * description and type into tracking references, and Clone carries those over to the copy.
 */
using System;
using System.ComponentModel;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.Utilities.General;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using System.Collections.Generic;
    
    [Serializable()]
    [Table("PaymentMethod")]
    public class PaymentMethod : BusinessObject, IBusinessEntity, INotifyPropertyChanging, ISAPIPaymentMethod
    {
        private int _RecordID;
        private byte[] _ChangeCtr;
        private short _MethodType;
        private string _Description;
        private ICollection<PaymentDetails> _PaymentDetails;
        /// <summary>
        /// Subscribes the entity's own PropertyChanged to OnPropertyChangedEvent, so every
        /// notification raised below also reaches that handler; only the parameterless constructor
        /// calls this, and the other constructors chain to it.
        /// </summary>
        private void OnCreated()
        {
            PropertyChanged += OnPropertyChangedEvent;
        }

        #region field tracking

        private TrackingReference<string> _trackedDescription = new TrackingReference<string>();
        private TrackingReference<PaymentType> _trackedType = new TrackingReference<PaymentType>();
        #endregion

        #region ctor
        public PaymentMethod()
        {
            // The set receives this entity plus the attach and detach callbacks, which are handed
            // to it as the hooks that set or clear each child's PaymentMethod reference.
            _PaymentDetails = new NotifyingHashSet<PaymentDetails>(this, attach_PaymentDetails, detach_PaymentDetails);
            OnCreated();
        }
        #endregion

        #region deserialization constructor
        public PaymentMethod(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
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
            // Each mapped setter follows one order: skip an equal value, raise PropertyChanging,
            // store, raise PropertyChanged with the property name, then ask for change detection;
            // assigning the same key again does nothing.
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
        [MappedAttribute]
        [Timestamp]
        [Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get { return _ChangeCtr; }
            set
            {
                // byte[] compares by reference here, so a new array holding the same bytes still
                // counts as a change and fires both events.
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
        [Column("MethodType")]
        public short MethodType
        {
            get { return _MethodType; }
            set
            {
                if (_MethodType != value)
                {
                    SendPropertyChanging();
                    _MethodType = value;
                    SendPropertyChanged("MethodType");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        [MappedAttribute]
        [StringLength(255)]
        [Column("Description")]
        public string Description
        {
            get { return _Description; }
            set
            {
                if (_Description != value)
                {
                    SendPropertyChanging();
                    _Description = value;
                    SendPropertyChanged("Description");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        #endregion

        #region navigation properties
        [MappedAttribute]
        public ICollection<PaymentDetails> PaymentDetails
        {
            get
            {
                // Loading runs on every read: the lazy loader is asked to fill the PaymentDetails
                // navigation by name, then the invoker is given the backing set, and either step
                // is skipped when its service is null.
                if (_LazyLoader != null)
                    _LazyLoader.Load(this, "PaymentDetails");

                if (_LoadInvoker != null)
                    _LoadInvoker.Invoke(_PaymentDetails);

                return _PaymentDetails;
            }
            // Replacing the collection raises no property events, and it gets entity services only
            // when it is a NotifyingHashSet, so any other ICollection, or null, is stored without
            // them.
            set
            {
                _PaymentDetails = value;
                
                var trackable = value as NotifyingHashSet<PaymentDetails>;
                trackable?.InjectEntityServices(this);
                
                ((IEntityServices)this).ForceDetectChanges();
            }
        }
        #endregion

        #region interface members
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
        /// One shared instance with an empty property name serves every PropertyChanging call, so
        /// listeners learn that something will change but not which property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        /// <summary>
        /// Attach and detach both raise PropertyChanging on this method before moving the child's
        /// back-reference, setting it to this entity or to null.
        /// </summary>
        private void attach_PaymentDetails(PaymentDetails entity)
        {
            SendPropertyChanging();
            entity.PaymentMethod = this;
        }
        
        private void detach_PaymentDetails(PaymentDetails entity)
        {
            SendPropertyChanging();
            entity.PaymentMethod = null;
        }

        #region IEntityServices
        
        /// <summary>
        /// Fills only the services that are still null, so ones given to the deserialization
        /// constructor are kept and a factory is invoked only when its slot is empty.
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
        
        void IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        /// <summary>
        /// Does nothing when no change-detection service is set, which lets the setters call it on
        /// a fresh or cleared entity.
        /// </summary>
        void IEntityServices.ForceDetectChanges()
        {
            if (_ForceDetectChanges != null)
            {
                _ForceDetectChanges.ForceDetectChanges();
            }
        }
        
        /// <summary>
        /// Writes the field directly and bypasses the setter, so zeroing the key raises no events
        /// and requests no change detection.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = 0;
        }
        #endregion
        #endregion

        /// <summary>
        /// Service fields are not serialized; after binary deserialization they are null until
        /// SetServices supplies them.
        /// </summary>
        [field: NonSerialized]
        protected ILazyLoader _LazyLoader;

        [field: NonSerialized]
        protected ILoadInvoker _LoadInvoker;

        [field: NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        int IEntityServices.RealId
        {
            get {return _RecordID; }
        }        

        #region ISAPIPaymentMethod

        public TrackingReference<string> TrackedDescription { get { return _trackedDescription; } }
        public TrackingReference<PaymentType> TrackedType { get { return _trackedType; } }

        #region cloning ctor
        /// <summary>
        /// Runs CopyEntity on the source, then takes the source's tracking references in place of
        /// the fresh ones, so the clone keeps the values the source tracked.
        /// </summary>
        protected PaymentMethod(PaymentMethod source)
            : this()
        {
            this.CopyEntity(source);

            if (source._trackedDescription != null) this._trackedDescription = source._trackedDescription;
            if (source._trackedType != null) this._trackedType = source._trackedType;
        }
        #endregion

        public override int Id { get { return this.RecordID; } }

        string IPaymentMethod.Description
        {
            get { return this.Description; }
            set { this.Description = value; }
        }

        /// <summary>
        /// Casts between the stored short and PaymentType, so setting Type goes through MethodType
        /// and raises a change named MethodType, not Type; for example, an enum value of 2 stores
        /// MethodType 2.
        /// </summary>
        [MapPropertyFrom("MethodType")]
        public PaymentType Type
        {
            get { return (PaymentType)this.MethodType; }
            set { this.MethodType = (short)value; }
        }

        /// <summary>
        /// Records the current description and type as the tracked values; later edits change
        /// Description and MethodType but leave these snapshots alone until OnLoaded runs again.
        /// </summary>
        public void OnLoaded()
        {
            _trackedDescription.Value = this.Description;
            _trackedType.Value = this.Type;
        }

        public ISAPIPaymentMethod Clone()
        {
            return new PaymentMethod(this);
        }

        #endregion
    }
}
