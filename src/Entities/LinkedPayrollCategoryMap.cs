/*
 * Maps one row of the LinkedPayrollCategoryMap table, tying a parent entitlement payroll category
 * to a linked hourly wages payroll category through two integer keys and matching navigations.
 * Every mapped setter follows the same order: it returns early if the value is unchanged, raises
 * PropertyChanging, stores the value, raises PropertyChanged, then asks the change-detection
 * service to rescan. The three services arrive through the second constructor or
 * IEntityServices.SetServices and are dropped by ClearServices; without them, navigation getters
 * just return the backing field and change detection does nothing. Setting a navigation also
 * rewrites its key field, and PayrollCategory additionally moves this map between the parent
 * categories' LinkedPayrollCategoryMap collections.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Utilities.Context;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    [Table("LinkedPayrollCategoryMap")]
    public class LinkedPayrollCategoryMap : BusinessObject, IBusinessEntity, ISAPILinkedPayrollCategoryMap
    {
        private int _RecordID;

        private byte[] _ChangeCtr;

        private int _ParentPayrollCategoryId;

        private int _LinkedHourlyWagesPayrollCategoryId;

        /// <summary>
        /// Unlike the hourly wages navigation, this field is not marked NonSerialized, so the
        /// parent category is included when the map is serialized.
        /// </summary>
        private EntitlementPayrollCategory _PayrollCategory;

        [NonSerialized]
        private PayrollCategory _LinkedHourlyWagesPayrollCategory;

        /// <summary>
        /// One cached args object is shared by all instances; an empty property name tells
        /// PropertyChanging listeners that the whole object is changing, so every setter can reuse
        /// it.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        [NonSerialized]
        protected ILazyLoader _LazyLoader;

        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;

        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        /// <summary>
        /// Subscribes the base class's OnPropertyChangedEvent to this object's own PropertyChanged,
        /// so every setter's notification also reaches the base handler. Both public constructors
        /// call it last, after the navigation fields are cleared.
        /// </summary>
        private void OnCreated()
        {
            PropertyChanged += OnPropertyChangedEvent;
        }

        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public LinkedPayrollCategoryMap()
        {
            _PayrollCategory = null;
            _LinkedHourlyWagesPayrollCategory = null;
            OnCreated();
        }

        /// <summary>
        /// Only the loader and invoker are supplied here; _ForceDetectChanges stays null until
        /// SetServices fills it, so setters called before then skip change detection.
        /// </summary>
        public LinkedPayrollCategoryMap(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
            _PayrollCategory = null;
            _LinkedHourlyWagesPayrollCategory = null;
            OnCreated();
        }

        [Mapped]
        [Key]
        [Column("RecordID")]
        public int RecordID
        {
            get
            {
                return _RecordID;
            }
            set
            {
                // Assigning the current value returns early, so no events fire and change
                // detection is not triggered; every scalar setter below works the same way.
                if (_RecordID != value)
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
        public byte[] ChangeCtr
        {
            get
            {
                return _ChangeCtr;
            }
            set
            {
                // The byte arrays are compared by reference, so a new array with the same bytes
                // still counts as a change and raises both events. The Timestamp attribute marks
                // this column as the row-version concurrency token for EF Core.
                if (_ChangeCtr != value)
                {
                    SendPropertyChanging();
                    _ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("ParentPayrollCategoryId")]
        public int ParentPayrollCategoryId
        {
            get
            {
                return _ParentPayrollCategoryId;
            }
            set
            {
                if (_ParentPayrollCategoryId != value)
                {
                    SendPropertyChanging();
                    _ParentPayrollCategoryId = value;
                    SendPropertyChanged("ParentPayrollCategoryId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("LinkedHourlyWagesPayrollCategoryId")]
        public int LinkedHourlyWagesPayrollCategoryId
        {
            get
            {
                return _LinkedHourlyWagesPayrollCategoryId;
            }
            set
            {
                if (_LinkedHourlyWagesPayrollCategoryId != value)
                {
                    SendPropertyChanging();
                    _LinkedHourlyWagesPayrollCategoryId = value;
                    SendPropertyChanged("LinkedHourlyWagesPayrollCategoryId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        public EntitlementPayrollCategory PayrollCategory
        {
            get
            {
                // Asks EF Core's lazy loader to load the PayrollCategory navigation on every read,
                // then hands the resulting field value to the load invoker. With neither service
                // attached, the getter returns whatever the field holds.
                if (_LazyLoader != null)
                {
                    _LazyLoader.Load(this, "PayrollCategory");
                }

                if (_LoadInvoker != null)
                {
                    _LoadInvoker.Invoke(_PayrollCategory);
                }

                return _PayrollCategory;
            }

            set
            {
                var previous = _PayrollCategory;
                if (previous != value)
                {
                    SendPropertyChanging();
                    // The field is cleared before the removal, so anything reading it while the
                    // old parent drops this map from its collection already sees the map as
                    // detached.
                    if (previous != null)
                    {
                        _PayrollCategory = null;
                        previous.LinkedPayrollCategoryMap.Remove(this);
                    }

                    _PayrollCategory = value;
                    if (value != null)
                    {
                        value.LinkedPayrollCategoryMap.Add(this);
                        // The key is written to the field rather than through
                        // ParentPayrollCategoryId, so only a PayrollCategory change is announced.
                        // Example: assigning a category whose RealId is 42 sets the key to 42, and
                        // assigning null sets it to 0.
                        _ParentPayrollCategoryId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _ParentPayrollCategoryId = 0;
                    }

                    SendPropertyChanged("PayrollCategory");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// This private navigation has no inverse collection to maintain; only the key field
        /// follows it.
        /// </summary>
        [Mapped]
        private PayrollCategory LinkedHourlyWagesPayrollCategory
        {
            get
            {
                if (_LazyLoader != null)
                {
                    _LazyLoader.Load(this, "LinkedHourlyWagesPayrollCategory");
                }

                if (_LoadInvoker != null)
                {
                    _LoadInvoker.Invoke(_LinkedHourlyWagesPayrollCategory);
                }

                return _LinkedHourlyWagesPayrollCategory;
            }

            set
            {
                if (_LinkedHourlyWagesPayrollCategory != value)
                {
                    SendPropertyChanging();
                    _LinkedHourlyWagesPayrollCategory = value;
                    // PropertyChanged fires before the key field is updated, so a handler reading
                    // LinkedHourlyWagesPayrollCategoryId at that moment still sees the old id.
                    SendPropertyChanged("LinkedHourlyWagesPayrollCategory");
                    if (value != null)
                    {
                        _LinkedHourlyWagesPayrollCategoryId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _LinkedHourlyWagesPayrollCategoryId = 0;
                    }

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Returns the key field directly as the entity's real id; it is 0 until RecordID is
        /// assigned, and again after ResetEntityId.
        /// </summary>
        int IEntityServices.RealId
        {
            get
            {
                return _RecordID;
            }
        }

        protected virtual void SendPropertyChanging()
        {
            if (PropertyChanging != null)
            {
                PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Fills only the services that are still null, so ones given to the constructor survive.
        /// Each factory is invoked only for a missing service; for a map built with a loader and
        /// invoker, only forceDetectChanges is invoked.
        /// </summary>
        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            if (_LazyLoader == null)
            {
                _LazyLoader = lazyLoader.Invoke();
            }

            if (_LoadInvoker == null)
            {
                _LoadInvoker = loadInvoker.Invoke();
            }

            if (_ForceDetectChanges == null)
            {
                _ForceDetectChanges = forceDetectChanges.Invoke();
            }
        }

        /// <summary>
        /// After this call, navigation getters stop loading and setters stop triggering change
        /// detection until SetServices runs again.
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
        /// Zeroes the key field directly, with no events and no change detection.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = 0;
        }

        public override int Id
        {
            get { return RecordID; }
        }

        #region Constructors

        /// <summary>
        /// The parameterless constructor runs first, so the base handler is already subscribed when
        /// the id is set through the property. Passing 0 raises nothing, because the field already
        /// holds 0.
        /// </summary>
        public LinkedPayrollCategoryMap(int hourlyPayrollCategoryId) : this()
        {
            LinkedHourlyWagesPayrollCategoryId = hourlyPayrollCategoryId;
        }

        #endregion Constructors

        /// <summary>
        /// Builds a fresh instance through this() and then copies the source's state via
        /// CopyEntity; Clone relies on this constructor.
        /// </summary>
        protected LinkedPayrollCategoryMap(LinkedPayrollCategoryMap source)
            : this()
        {
            this.Copy(source);
        }

        protected void Copy(LinkedPayrollCategoryMap other)
        {
            this.CopyEntity(other);
        }

        public ISAPILinkedPayrollCategoryMap Clone()
        {
            return new LinkedPayrollCategoryMap(this);
        }

        /// <summary>
        /// This override and the four after it only forward to the base class and add no behaviour
        /// of their own.
        /// </summary>
        public override void PrepareForInsert()
        {
            base.PrepareForInsert();
        }

        public override IEnumerable<IPersistable> GetListForAttach()
        {
            return base.GetListForAttach();
        }

        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            return base.GetChangeListForDelete();
        }

        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();
        }

        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            return base.GetChangeListForUpdate();
        }
    }
}
