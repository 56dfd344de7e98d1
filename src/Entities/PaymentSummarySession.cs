/*
 * Represents one payment summary session for a payroll year as an Entity Framework Core entity
 * that raises change notifications and loads related data on demand. Each mapped setter follows
 * one sequence: compare, raise PropertyChanging, store, raise PropertyChanged, then ask the
 * injected change-detection service to run. Lazy loading and change detection rely on three
 * service fields that stay null until the second constructor or SetServices supplies them, and
 * ClearServices empties them again. While they are null, getters return the raw fields and setters
 * skip detection. The child summary collection and the specification reference keep
 * back-references and the foreign key in step with the objects assigned.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
    using VALNEVIK.Huxley.Utilities.Collections;
    using VALNEVIK.Huxley.Utilities.Context;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Diagnostics.CodeAnalysis;

    [Serializable]
    [Table(nameof(PaymentSummarySession))]
    public class PaymentSummarySession : BusinessObject, IBusinessEntity, IEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPIPaymentSummarySession
    {
        private int _RecordID;
        private byte[] _ChangeCtr;
        private int _PayrollYear;
        private int _ElectronicReportingSpecificationId;

        /// <summary>
        /// The loaded specification object is not serialized; only its id in
        /// _ElectronicReportingSpecificationId travels with the entity.
        /// </summary>
        [NonSerialized]
        private ElectronicReportingSpecification _ElectronicReportingSpecification;
        /// <summary>
        /// Unlike the specification reference, the child collection has no NonSerialized mark, so
        /// it is serialized along with the entity.
        /// </summary>
        private ICollection<EmployeePaymentSummary> _EmployeePaymentSummary;

        /// <summary>
        /// None of the three services is serialized, so a deserialized instance has no loader,
        /// invoker or detector until SetServices supplies them.
        /// </summary>
        [NonSerialized]
        protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;

        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;

        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        private void OnCreated()
        {
            // Subscribes the inherited OnPropertyChangedEvent handler to this object's own
            // PropertyChanged, so every SendPropertyChanged call also reaches it.
            this.PropertyChanged += new PropertyChangedEventHandler(this.OnPropertyChangedEvent);
        }

        public PaymentSummarySession()
        {
            this._ElectronicReportingSpecification = null;
            // The set is built with this entity as its services owner and with two callbacks that
            // set or clear each child's PaymentSummarySession back-reference.
            this._EmployeePaymentSummary = new NotifyingHashSet<EmployeePaymentSummary>((IEntityServices)this, new Action<EmployeePaymentSummary>(this.attach_EmployeePaymentSummary), new Action<EmployeePaymentSummary>(this.detach_EmployeePaymentSummary));
            // The fields above are assigned directly, so construction raises no change events;
            // OnCreated then wires up the handler.
            this.OnCreated();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the collection and handler exist
        /// before the loader and invoker are stored; the change detector stays null here and
        /// arrives only through SetServices.
        /// </summary>
        public PaymentSummarySession(
          Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader,
          ILoadInvoker loadInvoker)
          : this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }

        [MappedAttribute]
        [Key]
        [Column("RecordID")]
        public int RecordID
        {
            get
            {
                return this._RecordID;
            }

            set
            {
                // The setter returns early when the value is unchanged, so a repeated assignment
                // raises no events and triggers no detection.
                if (this._RecordID != value)
                {
                    this.SendPropertyChanging();
                    this._RecordID = value;
                    this.SendPropertyChanged("RecordID");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Timestamp]
        [Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get
            {
                return this._ChangeCtr;
            }

            set
            {
                // Byte arrays are compared by reference, so assigning a new array with the same
                // bytes still counts as a change and raises both events.
                if (this._ChangeCtr != value)
                {
                    this.SendPropertyChanging();
                    this._ChangeCtr = value;
                    this.SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("PayrollYear")]
        public int PayrollYear
        {
            get
            {
                return this._PayrollYear;
            }

            set
            {
                if (this._PayrollYear != value)
                {
                    this.SendPropertyChanging();
                    this._PayrollYear = value;
                    this.SendPropertyChanged("PayrollYear");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("ElectronicReportingSpecificationId")]
        public int ElectronicReportingSpecificationId
        {
            get
            {
                return this._ElectronicReportingSpecificationId;
            }

            set
            {
                if (this._ElectronicReportingSpecificationId != value)
                {
                    this.SendPropertyChanging();
                    this._ElectronicReportingSpecificationId = value;
                    this.SendPropertyChanged(nameof(ElectronicReportingSpecificationId));
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Private navigation to the specification: the getter first asks the lazy loader to fill
        /// the field, then passes the current value to the load invoker, and it skips either step
        /// when that service is null.
        /// </summary>
        [MappedAttribute]
        private ElectronicReportingSpecification ElectronicReportingSpecification
        {
            get
            {
                if (this._LazyLoader != null)
                    this._LazyLoader.Load((object)this, "ElectronicReportingSpecification");
                if (this._LoadInvoker != null)
                    this._LoadInvoker.Invoke((object)this._ElectronicReportingSpecification);
                return this._ElectronicReportingSpecification;
            }

            set
            {
                if (this._ElectronicReportingSpecification != value)
                {
                    this.SendPropertyChanging();
                    this._ElectronicReportingSpecification = value;
                    this.SendPropertyChanged(nameof(ElectronicReportingSpecification));
                    // Keeps the foreign key in step by writing its field directly, so no separate
                    // ElectronicReportingSpecificationId event is raised; assigning a
                    // specification whose RealId is 7 sets the id to 7, and assigning null sets it
                    // to 0.
                    this._ElectronicReportingSpecificationId = value != null ? ((IEntityServices)value).RealId : 0;
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        public ICollection<EmployeePaymentSummary> EmployeePaymentSummary
        {
            get
            {
                if (this._LazyLoader != null)
                    this._LazyLoader.Load((object)this, "EmployeePaymentSummary");
                if (this._LoadInvoker != null)
                    this._LoadInvoker.Invoke<EmployeePaymentSummary>((IEnumerable<EmployeePaymentSummary>)this._EmployeePaymentSummary);
                return this._EmployeePaymentSummary;
            }

            set
            {
                // Replacing the collection raises no change events. A NotifyingHashSet is bound to
                // this entity's services, while any other ICollection is stored as it is and gets
                // no services injected.
                this._EmployeePaymentSummary = value;
                (value as NotifyingHashSet<EmployeePaymentSummary>)?.InjectEntityServices((IEntityServices)this);
                ((IEntityServices)this).ForceDetectChanges();
            }
        }

        /// <summary>
        /// The reference setter here reads RealId from an assigned specification to fill its
        /// foreign key; for this entity, RealId is the raw RecordID field.
        /// </summary>
        int IEntityServices.RealId
        {
            get
            {
                return this._RecordID;
            }
        }

        /// <inheritdoc/>
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;
        /// <inheritdoc/>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            // Copying the delegate to a local avoids a race in which the last handler unsubscribes
            // between the null check and the call.
            PropertyChangingEventHandler changingEventHandler = this.PropertyChanging;
            if (changingEventHandler == null)
                return;
            // Every changing notification uses one shared args object with an empty property name,
            // so handlers cannot tell which property is about to change.
            changingEventHandler((object)this, PaymentSummarySession.emptyChangingEventArgs);
        }

        protected virtual void SendPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler changedEventHandler = this.PropertyChanged;
            if (changedEventHandler == null)
                return;
            changedEventHandler((object)this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// This is the attach callback given to the child collection: it raises this entity's
        /// changing event and points the child's back-reference at this session.
        /// </summary>
        private void attach_EmployeePaymentSummary(EmployeePaymentSummary entity)
        {
            this.SendPropertyChanging();
            entity.PaymentSummarySession = this;
        }

        private void detach_EmployeePaymentSummary(EmployeePaymentSummary entity)
        {
            this.SendPropertyChanging();
            // Clears the child's back-reference rather than pointing it at another session.
            entity.PaymentSummarySession = (PaymentSummarySession)null;
        }

        void IEntityServices.SetServices(
          Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader,
          Func<ILoadInvoker> loadInvoker,
          Func<IForceDetectChanges> forceDetectChanges)
        {
            // Each factory is called only when its service is still null, so existing services are
            // kept and a later call never replaces them; the early return below has the same
            // effect for the detector.
            if (this._LazyLoader == null)
                this._LazyLoader = lazyLoader();
            if (this._LoadInvoker == null)
                this._LoadInvoker = loadInvoker();
            if (this._ForceDetectChanges != null)
                return;
            this._ForceDetectChanges = forceDetectChanges();
        }

        void IEntityServices.ClearServices()
        {
            // After clearing, the lazy getters return their fields untouched and the setters no
            // longer trigger change detection.
            this._LazyLoader = (Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader)null;
            this._LoadInvoker = (ILoadInvoker)null;
            this._ForceDetectChanges = (IForceDetectChanges)null;
        }

        void IEntityServices.ForceDetectChanges()
        {
            // Does nothing when no detector is attached, which is why setters can call it
            // unconditionally.
            if (this._ForceDetectChanges == null)
                return;
            this._ForceDetectChanges.ForceDetectChanges();
        }

        void IEntityServices.ResetEntityId()
        {
            // Zeroes the key field directly, bypassing the RecordID setter, so no events fire and
            // no change detection runs.
            this._RecordID = 0;
        }

        /// <summary>
        /// Copy constructor used by Clone: this() builds a fresh collection and handler, and then
        /// the state is copied from the source through CopyEntity.
        /// </summary>
        protected PaymentSummarySession(PaymentSummarySession source)
          : this()
        {
            this.Copy(source);
        }

        /// <summary>
        /// The base Id maps to RecordID through the public getter.
        /// </summary>
        public override int Id
        {
            get
            {
                return this.RecordID;
            }
        }

        [SuppressMessage("SecuritySecurityCodeScan", "SecurityCodeScan.VS2000.Rules.DeserializeBinaryFormatterByCompanyCode:Deserialize insecurely with BinaryFormatter", Justification = "<Pending>")]
        protected void Copy(PaymentSummarySession other) => this.CopyEntity((IEntity)other);

        public ISAPIPaymentSummarySession Clone()
        {
            // Returns a new instance built by the copy constructor, typed as the service-layer
            // interface.
            return (ISAPIPaymentSummarySession)new PaymentSummarySession(this);
        }

        /// <summary>
        /// Created once for the type and shared by every instance's SendPropertyChanging.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
    }
}
