/*
 * Represents a referral source record mapped to the ReferralSource table, with an integer key, a
 * row-version used for concurrency and a description of up to 255 characters. Each setter acts
 * only when the value changes: it raises PropertyChanging with a shared empty-name argument, then
 * PropertyChanged with the property name, then asks any attached detector to detect changes.
 * Loader, invoker and change-detection services are attached through IEntityServices and stay
 * until cleared. A TrackingReference holds the description as loaded, filled by OnLoaded and
 * passed to clones.
 */
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.Services.API.Entities;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.Utilities.General;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable()]
    [Table("ReferralSource")]    
    public class ReferralSource : BusinessObject, IBusinessEntity, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IEntityServices, ISAPIReferralSource, VALNEVIK.Huxley.API.Entities.IReferralSource, VALNEVIK.Huxley.API.Core.IAggregateRoot, VALNEVIK.Huxley.Utilities.Context.ILoadable, VALNEVIK.Huxley.Utilities.Context.ILoadExecutor
    {
        private int _RecordID;
        private byte[] _ChangeCtr;
        private string _Description;
        
        #region Extensibility Method Definitions
        
        private void OnCreated()
        {
            this.PropertyChanged += OnPropertyChangedEvent;
        }
        #endregion
        
        /// <summary>
        /// The copy constructor replaces this with the source's own instance rather than a new one.
        /// </summary>
        private readonly TrackingReference<string> _trackedDescription = new TrackingReference<string>();
        
        public ReferralSource()
        {
            OnCreated();
        }

        public ReferralSource(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        [MappedAttribute()]
        [Key()]
        [Column("RecordID")]
        public int RecordID
        {
            get
            {
                return this._RecordID;
            }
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
                
        [MappedAttribute()]
        [Timestamp()]
        [Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get
            {
                return this._ChangeCtr;
            }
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
        
        [MappedAttribute()]
        [StringLength(255)]
        [Column("Description")]
        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                if ((this._Description != value))
                {
                    this.SendPropertyChanging();
                    this._Description = value;
                    this.SendPropertyChanged("Description");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        int IEntityServices.RealId
        {
            get { return this._RecordID; }
        }

        #region INotifyPropertyChanging members
        #pragma warning disable 0067

        [field: NonSerialized()]
        public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;

        #pragma warning restore 0067
        #endregion
        
        #region INotifyPropertyChanged members

        [field: NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
        
        #region PropertyChanging and PropertyChanged members

        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
            {
                // Every changing event uses the same empty-name argument, so handlers cannot tell
                // which property is about to change.
                PropertyChanging((this), emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((PropertyChanged != null))
            {
                PropertyChanged((this), new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
        #region IEntityServices members

        [NonSerialized] 
        protected ILazyLoader _LazyLoader;

        [NonSerialized] 
        protected ILoadInvoker _LoadInvoker;

        [NonSerialized] 
        protected IForceDetectChanges _ForceDetectChanges;

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        /// <summary>
        /// Each factory runs only when its slot is empty, so a second call never replaces a
        /// service. ClearServices must run first to swap one.
        /// </summary>
        void IEntityServices.SetServices
        (
            Func<ILazyLoader> lazyLoader, 
            Func<ILoadInvoker> loadInvoker, 
            Func<IForceDetectChanges> forceDetectChanges
        )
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
        /// With no detector attached, before SetServices or after ClearServices, setters only raise
        /// their events.
        /// </summary>
        void IEntityServices.ForceDetectChanges()
        {
            if (_ForceDetectChanges != null)
            {
                _ForceDetectChanges.ForceDetectChanges();
            }
        }

        /// <summary>
        /// The key is written directly, bypassing the setter, so no events or change detection
        /// occur.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            this._RecordID = 0;
        }

        #endregion

        /// <summary>
        /// Base state is copied by CopyEntity. The tracked description is then taken from the
        /// source when it has one.
        /// </summary>
        protected ReferralSource(ReferralSource source) : this()
        {
            CopyEntity(source);
            if (source._trackedDescription != null)
            {
                _trackedDescription = source._trackedDescription;
            }
        }

        public TrackingReference<string> TrackedDescription
        {
            get { return this._trackedDescription; }
        }

        string VALNEVIK.Huxley.API.Entities.IReferralSource.Description
        {
            get { return Description; }
            set { Description = value; }
        }

        public override int Id
        {
            get { return RecordID; }
        }

        /// <summary>
        /// Captures the current Description so the tracking reference holds the value as it was
        /// loaded.
        /// </summary>
        public void OnLoaded()
        {
            _trackedDescription.Value = Description;
        }
        
        /// <summary>
        /// Clone builds a new instance through the protected copy constructor.
        /// </summary>
        public ISAPIReferralSource Clone()
        {
            return new ReferralSource(this);
        }
    }
}
