/*
 * Defines the persisted employment classification record, mapped to the EmploymentClassification
 * table, with a key, concurrency stamp, description, optional unique id, modification time and a
 * one-to-many collection of pay-run employee classifications. Every scalar setter follows one
 * sequence: compare, raise PropertyChanging, assign, raise PropertyChanged, then ask the injected
 * change-detection service to run. Lazy-loading, load-invoking and change-detection services
 * arrive through the service constructor or SetServices and are dropped by ClearServices. Because
 * those fields are non-serialized, a deserialized instance has none until SetServices runs again.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities {
    using System;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.SqlTypes;
    using Newtonsoft.Json;


    using VALNEVIK.Huxley.API;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.API.Entities.PayrollAU;
    using VALNEVIK.Huxley.Utilities;
    using VALNEVIK.Huxley.Utilities.Collections;
    using VALNEVIK.Huxley.Utilities.Context;
    using VALNEVIK.Huxley.BusinessLayer;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.BusinessLayer.API.Core;

    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore;


    using ISAPIEntity = VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIEmploymentClassification;

    /// <summary>
    /// There are no comments for EmploymentClassification in the schema.
    /// </summary>
    [Serializable]
    [Table("EmploymentClassification")]
    public class EmploymentClassification : BusinessObject, IBusinessEntity, INotifyPropertyChanging,
        INotifyPropertyChanged, IEntityServices, ISAPIEntity, IEmploymentClassification, IEntityUidSupport {

		#region Members
		
		/// <summary>
		/// Backing key; ResetEntityId writes it straight to zero, bypassing the setter.
		/// </summary>
		int _RecordID;    
		/// <summary>
		/// Concurrency stamp; the setter compares arrays by reference, so assigning a new array
		/// with identical bytes still counts as a change.
		/// </summary>
		byte[] _ChangeCtr;
		string _Description;
		Guid? _UID;
		DateTime _LastModified;
		ICollection<PayRunEmployeeClassification> _PayRunEmployeeClassification;

		/// <summary>
		/// Services are excluded from serialization, so a deserialized entity has no lazy loading
		/// or change detection until SetServices runs.
		/// </summary>
		[NonSerialized]
		protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;
		#endregion
		
		/// <summary>
		/// Runs on every construction, including the copy and service constructors, so each new
		/// instance starts with a fresh UID and current LastModified and subscribes
		/// OnPropertyChangedEvent to its own PropertyChanged.
		/// </summary>
		private void OnCreated() {
            _UID = Guid.NewGuid();
            _LastModified = DateUtility.NowForServices();
			PropertyChanged += OnPropertyChangedEvent;
			
		}
		
		public EmploymentClassification() {
            // The set is given attach and detach callbacks so adding or removing a child keeps
            // that child's back-reference in step.
            this._PayRunEmployeeClassification = new NotifyingHashSet<PayRunEmployeeClassification>(this, this.attach_PayRunEmployeeClassification, 
                this.detach_PayRunEmployeeClassification);
            OnCreated();
        }

		#region IEntityServices Support
		
		public EmploymentClassification(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker) 
            : this() {
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		#endregion
		
		#region Properties
		
		///<summary>
        /// There are no comments for RecordID in the schema.
        ///</summary>
        [Mapped]
        [Key, Column("RecordID")]
        public int RecordID {
            get {
                return _RecordID;
            }
            set {
                // The equality guard means assigning the current value raises no events and
                // triggers no change detection.
                if(_RecordID != value) {
                    SendPropertyChanging();
                    _RecordID = value;
                    SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        ///<summary>
        /// There are no comments for ChangeCtr in the schema.
        ///</summary>
        [Mapped]		
        [Timestamp, Column("ChangeCtr")]
        public byte[] ChangeCtr {
            get {
                return _ChangeCtr;
            }
            set {
                if(_ChangeCtr != value) {
                    SendPropertyChanging();
                    _ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// There are no comments for Description in the schema.
        /// </summary>
        [Mapped]		
        [StringLength(255), Column("Description")]
        public string Description {
            get {
                return _Description;
            }
            set {
                // String comparison is by value, so assigning an equal but distinct string does
                // nothing.
                if(_Description != value) {
                    SendPropertyChanging();
                    _Description = value;
                    SendPropertyChanged("Description");
					((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// There are no comments for UID in the schema.
        /// </summary>
        [Mapped]
        [Column("UID")]
        public Guid? UID {
            get {
                return this._UID;
            }
            set {
                // Nullable comparison treats null and any Guid as different, so clearing the UID
                // raises events.
                if(this._UID != value) {
                    this.SendPropertyChanging();
                    this._UID = value;
                    this.SendPropertyChanged("UID");
					((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
		
        /// <summary>
        /// There are no comments for LastModified in the schema.
        /// </summary>
        [Mapped]		
        [Column("LastModified", TypeName="datetime")]
        public DateTime LastModified {
            get {
                return _LastModified;
            }
            set {
                if(_LastModified != value) {
                    // Checked before any event fires, so a rejected value leaves the field
                    // untouched; for example default(DateTime) falls below SqlDateTime.MinValue
                    // and throws.
                    if((value < (DateTime)SqlDateTime.MinValue) || (value > (DateTime)SqlDateTime.MaxValue)) {
                        throw new HuxleyDataException(ExceptionCodes.ArgumentOutOfRange, "Invalid Date", value);
                    }
                    SendPropertyChanging();
                    _LastModified = value;
                    SendPropertyChanged("LastModified");
					((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// This entity has a one-to-many relation with the PayRunEmployeeClassification entity (one instance of EmploymentClassification -> many instance of PayRunEmployeeClassification). 
        /// </summary>
        [Mapped]
        public ICollection<PayRunEmployeeClassification> PayRunEmployeeClassification
        {
            get
            {
                // The lazy loader fills the navigation first, then the load invoker runs on the
                // backing set; with both null, as when detached, the in-memory set is returned as
                // is.
                this._LazyLoader?.Load(this, "PayRunEmployeeClassification");
                this._LoadInvoker?.Invoke(this._PayRunEmployeeClassification);
                return this._PayRunEmployeeClassification;
            }
            set
            {
                // Replacing the collection raises no property events; only a NotifyingHashSet gets
                // this entity's services injected, any other ICollection is stored unchanged.
                this._PayRunEmployeeClassification = value;
                ((value as NotifyingHashSet<PayRunEmployeeClassification>))?.InjectEntityServices(this);
                ((IEntityServices)this).ForceDetectChanges();
            }
        }

        #endregion
		/// <summary>
		/// Reads the field directly rather than the property.
		/// </summary>
		int IEntityServices.RealId => this._RecordID;
        #region INotifyPropertyChanging Members

        /// <summary>
        /// One shared instance with an empty name, so PropertyChanging handlers cannot tell which
        /// property is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        [field: NonSerialized]
        public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
        
        protected virtual void SendPropertyChanging() {
		    if (this.PropertyChanging != null) {
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
        }
        
        #endregion
        #region INotifyPropertyChanged Members

        [field: NonSerialized]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected virtual void SendPropertyChanged(string propertyName) {
		    if (this.PropertyChanged != null) {
				// Unlike the changing event, each call allocates arguments carrying the property
				// name.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
        }
        
        #endregion

		/// <summary>
		/// Sets the child's back-reference to this entity when it is added to the collection.
		/// </summary>
		private void attach_PayRunEmployeeClassification(PayRunEmployeeClassification entity) {
            this.SendPropertyChanging();
            entity.EmploymentClassification = this;
        }
        
        private void detach_PayRunEmployeeClassification(PayRunEmployeeClassification entity) {
            this.SendPropertyChanging();
            // Removal clears the child's back-reference rather than deleting the child.
            entity.EmploymentClassification = null;
        }


		#region IEntityServices Support
		void IEntityServices.SetServices(Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, 
			Func<IForceDetectChanges> forceDetectChanges) {

			// Each slot is filled only when empty, so services passed to the constructor survive
			// and a factory is invoked only for a missing service.
			if(_LazyLoader == null)
				_LazyLoader = lazyLoader();

			if(_LoadInvoker == null)
				_LoadInvoker = loadInvoker();

			if(_ForceDetectChanges == null)
				_ForceDetectChanges = forceDetectChanges();
		}

		void IEntityServices.ClearServices() {
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}

		void IEntityServices.ForceDetectChanges() {
			// A no-op when no service is set, so setters on a detached entity just raise their
			// events.
			if(_ForceDetectChanges != null) _ForceDetectChanges.ForceDetectChanges();
		}

		void IEntityServices.ResetEntityId() {
			// Clears the key without events or change detection.
			this._RecordID = 0;
		}
		#endregion

		#region IBusinessLayerEntity Support
		/// <summary>
		/// Goes through the RecordID getter, which simply returns the key field.
		/// </summary>
		public override int Id => this.RecordID;
        #endregion
		#region IBusinessLayerEntity Support
		/// <summary>
		/// this() runs first, so the copy has its own collection and event subscription before Copy
		/// applies the source via CopyEntity.
		/// </summary>
		protected EmploymentClassification(EmploymentClassification source) : this() {
            this.Copy(source);
        }

        protected void Copy(EmploymentClassification other) {
            this.CopyEntity(other);
            
        }

        /// <summary>
        /// Produces a separate instance through the protected copy constructor.
        /// </summary>
        public ISAPIEntity Clone() {
            return new EmploymentClassification(this);
        }


        /// <summary>
        /// These overrides only delegate to the base class and add no behaviour of their own.
        /// </summary>
        public override void PrepareForInsert() {
            base.PrepareForInsert();
        }

        public override IEnumerable<IPersistable> GetListForAttach() {
            return base.GetListForAttach();
        }

        public override IChangeList<IPersistable> GetChangeListForDelete() {
            return base.GetChangeListForDelete();
        }

        public override void PrepareForUpdate() {
            base.PrepareForUpdate();
        }

        public override IChangeList<IPersistable> GetChangeListForUpdate() {
            return base.GetChangeListForUpdate();
        }
		
        /// <summary>
        /// Plain auto-property with no backing logic; nothing in this class reads it.
        /// </summary>
        public bool UseSuppliedUid { get; set; }

        #endregion
    }

    
}
