/*
 * Represents one row of the ReportablePaymentSummaryFieldPayrollCategoryMap table, pairing a
 * reportable payment summary field id with a payroll category id and an int category type. Scalar
 * setters follow one path: skip if the value is unchanged, raise PropertyChanging, store, raise
 * PropertyChanged, then call the explicit ForceDetectChanges, which only reaches a
 * change-detection service once SetServices has supplied one. Navigation getters run the lazy
 * loader and load invoker before returning the cached reference. Navigation setters copy the
 * linked entity's RealId into the matching foreign key field, and the field navigation also keeps
 * the linked field's map collection in step.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.ComponentModel;
    using VALNEVIK.Huxley.API;
    using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
    using VALNEVIK.Huxley.Utilities.Context;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    
    [Serializable()]
    [System.ComponentModel.DataAnnotations.Schema.Table("ReportablePaymentSummaryFieldPayrollCategoryMap")]
    
    public class ReportablePaymentSummaryFieldPayrollCategoryMap : BusinessObject, IBusinessEntity, ISAPIReportablePaymentSummaryFieldPayrollCategoryMap
    {
    
        #region private fields declaration
        private int _RecordID;
        private byte[] _ChangeCtr;
        private int _ReportablePaymentSummaryFieldId;
        private int _PayrollCategoryId;
        private int _PayrollCategoryType;
        [NonSerialized]
        private PayrollCategory _PayrollCategory;
        /// <summary>
        /// Unlike the payroll category reference, this field has no NonSerialized attribute, so
        /// serializing the map also serializes the linked field object.
        /// </summary>
        private ReportablePaymentSummaryField _ReportablePaymentSummaryField;
        /// <summary>
        /// The service fields are NonSerialized, so a deserialized instance has no loader, invoker
        /// or change detector until SetServices supplies them.
        /// </summary>
        [NonSerialized]
        protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;
        /// <summary>
        /// One shared instance with an empty property name is reused by every SendPropertyChanging
        /// call, so changing notifications never say which property is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        #endregion
    
        #region Extensibility methods
    
        /// <summary>
        /// Called from the default constructor, which every other constructor chains to, so each
        /// instance subscribes the inherited OnPropertyChangedEvent handler once.
        /// </summary>
        private void OnCreated()
        {
            this.PropertyChanged += OnPropertyChangedEvent;
        }
        #endregion

        /// <summary>
        /// Default constructor
        /// </summary>
        public ReportablePaymentSummaryFieldPayrollCategoryMap() 
        {
            _PayrollCategory = null;
            _ReportablePaymentSummaryField = null;
            OnCreated();
        }
        /// <summary>
        /// Constructor that is used by EntityFramework for proxy creation.
        /// </summary>
        public ReportablePaymentSummaryFieldPayrollCategoryMap(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            // Only the loader and invoker arrive here; _ForceDetectChanges stays null until
            // SetServices runs, so edits made before then mark nothing dirty.
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        #region Primitive Properties
        /// <summary>
        /// Unique identifier for this entity
        /// </summary>
        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Key]
        [Column("RecordID")]
        public int RecordID
        {
            get
            {
                return _RecordID;
            }
            set
            {
                // The equality guard means assigning the current value raises no events and marks
                // nothing dirty; setting RecordID to 5 when it is already 5 does nothing.
                if (_RecordID != value)
                {
                    SendPropertyChanging();
                    _RecordID = value;
                    SendPropertyChanged("RecordID");

                    ((IEntityServices)this).ForceDetectChanges();


                }
            }
        }
        /// <summary>
        /// Used for Concurrency checking
        /// </summary>
        [MappedAttribute()]
        [global::System.ComponentModel.DataAnnotations.Timestamp]
        [Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get
            {
                return _ChangeCtr;
            }
            set
            {
                // The != here compares array references, not contents, so assigning a new array
                // holding the same bytes still counts as a change and raises both events.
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
        ///  The ReportablePaymentSummaryFieldId foreign key value to ReportablePaymentSummaryField.RecordID.
        /// </summary>
        [MappedAttribute()]
        [Column("ReportablePaymentSummaryFieldId")]
        public int ReportablePaymentSummaryFieldId
        {
            get
            {
                return _ReportablePaymentSummaryFieldId;
            }
            set
            {
                if (_ReportablePaymentSummaryFieldId != value)
                {
                    SendPropertyChanging();
                    _ReportablePaymentSummaryFieldId = value;
                    SendPropertyChanged("ReportablePaymentSummaryFieldId");

                    ((IEntityServices)this).ForceDetectChanges();


                }
            }
        }
        /// <summary>
        ///  The PayrollCategoryId foreign key value to PayrollCategory.RecordID.
        /// </summary>
        [MappedAttribute()]
        [Column("PayrollCategoryId")]
        public int PayrollCategoryId
        {
            get
            {
                return _PayrollCategoryId;
            }
            set
            {
                if (_PayrollCategoryId != value)
                {
                    SendPropertyChanging();
                    _PayrollCategoryId = value;
                    SendPropertyChanged("PayrollCategoryId");

                    ((IEntityServices)this).ForceDetectChanges();


                }
            }
        }
        /// <summary>
        /// The payroll category type, stored as an int.
        /// </summary>
        [MappedAttribute()]
        [Column("PayrollCategoryType")]
        public int PayrollCategoryType
        {
            get
            {
                return _PayrollCategoryType;
            }
            set
            {
                if (_PayrollCategoryType != value)
                {
                    SendPropertyChanging();
                    _PayrollCategoryType = value;
                    SendPropertyChanged("PayrollCategoryType");

                    ((IEntityServices)this).ForceDetectChanges();


                }
            }
        }
        #endregion
        #region Navigation Properties
        /// <summary>
        /// Navigation Property for linked PayrollCategoryId.
        /// </summary>
        [MappedAttribute]
        private PayrollCategory PayrollCategory
        {
            get
            {
                // The loader runs first so the field is populated before the invoker receives it;
                // with neither service set the getter just returns the cached reference, which may
                // be null.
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
                if (!ReferenceEquals(_PayrollCategory, value))
                {
                    SendPropertyChanging();
                    _PayrollCategory = value;
                    // PropertyChanged fires before _PayrollCategoryId is updated, so a handler
                    // reading PayrollCategoryId at that moment still sees the previous id.
                    SendPropertyChanged("PayrollCategory");
                    if (value != null)
                    {
                        // The key is written straight to the field, so no PayrollCategoryId change
                        // event is raised; a category whose RealId is 17 gives a key of 17, and an
                        // unsaved category with RecordID 0 gives 0.
                        _PayrollCategoryId = ((IEntityServices)value).RealId;
                   }
                    else
                    {
                        _PayrollCategoryId = default(int);
                    }

                    ((IEntityServices)this).ForceDetectChanges();


                }
            }
        }
        /// <summary>
        /// Navigation Property for linked ReportablePaymentSummaryFieldId.
        /// </summary>
        [MappedAttribute]
        public ReportablePaymentSummaryField ReportablePaymentSummaryField
        {
            get
            {
                if (_LazyLoader != null)
                {
                    _LazyLoader.Load(this, "ReportablePaymentSummaryField");
                }
                if (_LoadInvoker != null)
                {
                    _LoadInvoker.Invoke(_ReportablePaymentSummaryField);
                }
                return _ReportablePaymentSummaryField;
            }
            set
            {
                var previousValue = this._ReportablePaymentSummaryField;
                if (!ReferenceEquals(_ReportablePaymentSummaryField, value))
                {
                    SendPropertyChanging();
                    // The backing field is cleared before this map is removed from the old field's
                    // collection; if that removal calls back into this setter with null, the
                    // reference check finds the field already null and returns instead of
                    // recursing.
                    if (previousValue != null)
                    {
                        _ReportablePaymentSummaryField = null;
                        previousValue.ReportablePaymentSummaryFieldPayrollCategoryMap.Remove(this);
                    }

                    _ReportablePaymentSummaryField = value;
                    if (value != null)
                    {
                        // The new reference is stored before Add, so a callback that assigns the
                        // same field back finds it reference-equal and does nothing.
                        value.ReportablePaymentSummaryFieldPayrollCategoryMap.Add(this);
                        _ReportablePaymentSummaryFieldId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _ReportablePaymentSummaryFieldId = default(int);
                    }
                    // Unlike the payroll category setter, the changed event here fires only after
                    // the key and the old and new collections have been updated.
                    SendPropertyChanged("ReportablePaymentSummaryField");

                    ((IEntityServices)this).ForceDetectChanges();


                }
            }
        }
        #endregion
    
    
        #region IEntityServices Implementation
        /// <summary>
        /// Returns the entity id.
        /// </summary>
        int IEntityServices.RealId
        {
            // Reads the backing field directly, with no loading or notification; navigation
            // setters read this value from the linked entity to fill their foreign keys.
            get { return _RecordID; }
        }
        #region IEntity functions

        /// <summary>
        /// This event is fired when the property is changing.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;
        /// <summary>
        /// This event is fired when the property has been changed.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void SendPropertyChanging()
        {
            if (PropertyChanging != null)
            {
                // Nothing is raised when there are no subscribers.
                PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                // A new args object is created per call because each one carries the name of the
                // property that changed.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Update the table services for a loaded entity.
        /// </summary>
        /// <param name="lazyLoader">The live services provided lazy loader.</param>
        /// <param name="loadInvoker">The load invoker for a parent loaded child bag.</param>
        /// <param name="forceDetectChanges"></param>
        void IEntityServices.SetServices(Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            // Each slot is filled only while null, so services passed to the proxy constructor or
            // an earlier SetServices call are kept, and a factory is invoked only when its slot is
            // empty.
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
        /// Clear the table services references.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            // After clearing, navigation reads stop loading and setters stop marking the entity
            // dirty until SetServices runs again.
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        /// <summary>
        /// Calls on live services to mark this entity as 'dirty'.
        /// </summary>
        void IEntityServices.ForceDetectChanges()
        {
            // With no service this is a no-op, which lets setters call it unconditionally,
            // including during construction.
            if (_ForceDetectChanges != null)
            {
                _ForceDetectChanges.ForceDetectChanges();
            }
        }

        /// <summary>
        /// Resets the 'virtual' identifier for this entity to its default.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            // Writes the field directly, so no events fire and the entity is not marked dirty.
            _RecordID = default(int);
        }
        #endregion
        #endregion

        #region IEntity methods

        /// <summary>
        /// This value is part of IEntity and is used as the Data Services Row Id.
        /// </summary>
        public override int Id
        {
            get
            {
                // Goes through the RecordID property, whose getter is a plain read of the key.
                return RecordID;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a map for the given payroll category and payroll category type.
        /// </summary>
        /// <param name="payrollCategoryId">The payroll category identifier.</param>
        /// <param name="payrollCategoryType">The payroll category type.</param>
        public ReportablePaymentSummaryFieldPayrollCategoryMap(int payrollCategoryId, int payrollCategoryType) : this()
        {
            // Goes through the property setters, so change events fire and reach
            // OnPropertyChangedEvent, but no services exist yet so nothing is marked dirty; an
            // argument of 0 equals the default and raises no event.
            PayrollCategoryId = payrollCategoryId;
            PayrollCategoryType = payrollCategoryType;
        }

        /// <summary>
        /// Creates a copy of the given map.
        /// </summary>
        /// <param name="source">The map to copy.</param>
        protected ReportablePaymentSummaryFieldPayrollCategoryMap(ReportablePaymentSummaryFieldPayrollCategoryMap source) : this()
        {
            // this() runs first, so the copy starts with null navigation references and its own
            // handler subscription before CopyEntity fills it from source.
            Copy(source);
        }

        #endregion

        #region Clonable

        /// <summary>
        /// Copies the entity values of another map into this one.
        /// </summary>
        /// <param name="other">The map to copy from.</param>
        protected void Copy(ReportablePaymentSummaryFieldPayrollCategoryMap other)
        {
            CopyEntity(other);
        }

        /// <summary>
        /// Clones this map.
        /// </summary>
        /// <returns></returns>
        public ISAPIReportablePaymentSummaryFieldPayrollCategoryMap Clone()
        {
            // The clone is built through the protected copy constructor, so it gets the default
            // constructor setup before the entity values are copied in, and it is a separate
            // object from this one.
            return new ReportablePaymentSummaryFieldPayrollCategoryMap(this);
        }

        #endregion
    }

}
