/*
 * Holds a CarryOver decimal and a PayrollYear for an entitlement payroll category, attached to an
 * EmployeePayrollDetails record and mapped to its own table. Unlike the line classes, it
 * implements change notification and the entity-services hooks itself. Each setter checks for a
 * real change, raises PropertyChanging and PropertyChanged, then calls ForceDetectChanges, which
 * acts only once SetServices has supplied an IForceDetectChanges. The two navigation getters ask
 * the lazy loader and load invoker, when present, before returning their fields, and their setters
 * copy the related entity's RealId into the matching foreign key. Clone goes through the public
 * copy constructor, which hands the copying to CopyEntity.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Linq;
using System.Xml.Serialization;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.API;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable()]
    [Table("EmployeePayrollDetailsEntitlementAccrual")]
    public class EmployeePayrollDetailsEntitlementAccrual : BusinessObject, IBusinessEntity, INotifyPropertyChanging,
    INotifyPropertyChanged, IEntityServices, ISAPIEmployeePayrollDetailsEntitlementAccrual
    {
        /// <summary>
        /// One shared instance is reused for every PropertyChanging event, so handlers receive an
        /// empty property name and cannot tell which property is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private int _RecordID;

        /// <summary>
        /// Row version bytes, mapped as the Timestamp concurrency token.
        /// </summary>
        private byte[] _ChangeCtr;

        private int _EmployeePayrollDetailsId;

        private int _EntitlementPayrollCategoryId;

        private decimal _CarryOver;

        private int _PayrollYear;

        private EmployeePayrollDetails _EmployeePayrollDetails;

        /// <summary>
        /// Marked NonSerialized, unlike _EmployeePayrollDetails, so a serialized accrual keeps its
        /// parent details object but drops the loaded category.
        /// </summary>
        [NonSerialized]
        private PayrollCategory _PayrollCategory;

        /// <summary>
        /// The services are NonSerialized and may be null. Every getter and ForceDetectChanges
        /// checks for null, so an entity without services simply returns its fields.
        /// </summary>
        [NonSerialized]
        protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;

        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;

        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        private void OnCreated()
        {
            // Routes this instance's own PropertyChanged events to the inherited
            // OnPropertyChangedEvent handler. The default constructor calls this, and every other
            // constructor chains to it, so each instance subscribes once.
            this.PropertyChanged += this.OnPropertyChangedEvent;
        }

        public EmployeePayrollDetailsEntitlementAccrual()
        {
            _EmployeePayrollDetails = null;
            _PayrollCategory = null;
            this.OnCreated();
        }

        /// <summary>
        /// Chains to this() first, so the subscription is made before the services are stored.
        /// </summary>
        public EmployeePayrollDetailsEntitlementAccrual(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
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
                if ((this._RecordID != value))
                {
                    this.SendPropertyChanging();
                    this._RecordID = value;
                    this.SendPropertyChanged("RecordID");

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
                // On byte[], != compares references, so assigning a new array with the same bytes
                // still counts as a change and raises the events.
                if ((_ChangeCtr != value))
                {
                    this.SendPropertyChanging();
                    _ChangeCtr = value;
                    this.SendPropertyChanged("ChangeCtr");

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }


        [Mapped]
        [Column("EmployeePayrollDetailsId")]
        public int EmployeePayrollDetailsId
        {
            get
            {
                return _EmployeePayrollDetailsId;
            }
            set
            {
                if ((_EmployeePayrollDetailsId != value))
                {
                    this.SendPropertyChanging();
                    this._EmployeePayrollDetailsId = value;
                    this.SendPropertyChanged("EmployeePayrollDetailsId");

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }


        [Mapped]
        [Column("EntitlementPayrollCategoryId")]
        public int EntitlementPayrollCategoryId
        {
            get
            {
                return _EntitlementPayrollCategoryId;
            }
            set
            {
                if ((this._EntitlementPayrollCategoryId != value))
                {
                    this.SendPropertyChanging();
                    this._EntitlementPayrollCategoryId = value;
                    this.SendPropertyChanged("EntitlementPayrollCategoryId");

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("CarryOver")]
        public decimal CarryOver
        {
            get
            {
                return _CarryOver;
            }
            set
            {
                if ((_CarryOver != value))
                {
                    try
                    {
                        // This is a check only: the converted result is discarded and the raw
                        // value is stored. The value must fit decimal(19,6), which leaves 13
                        // digits before the point. For example, 1,234,567,890,123.5 passes, while
                        // 12,345,678,901,234 has 14 digits and fails.
                        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch(Exception ex)
                    {
                        // Any failure of the check becomes a HuxleyDataException with the overflow
                        // code. It is thrown before SendPropertyChanging, so the old value and the
                        // listeners are untouched.
                        throw new HuxleyDataException(ExceptionCodes.DataOverflowException, ex);
                    }

                    this.SendPropertyChanging();
                    this._CarryOver = value;
                    this.SendPropertyChanged("CarryOver");

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("PayrollYear")]
        public int PayrollYear
        {
            get
            {
                return _PayrollYear;
            }
            set
            {
                if ((_PayrollYear != value))
                {
                    this.SendPropertyChanging();
                    this._PayrollYear = value;
                    this.SendPropertyChanged("PayrollYear");

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }


        [Mapped(NavigationProperty = true)]
        public EmployeePayrollDetails EmployeePayrollDetails
        {
            get
            {
                // The name passed to EF Core's lazy loader must match this navigation's name.
                if (_LazyLoader != null)
                    _LazyLoader.Load(this, "EmployeePayrollDetails");

                if (_LoadInvoker != null)
                    _LoadInvoker.Invoke(this._EmployeePayrollDetails);
                
                            

                return _EmployeePayrollDetails;
                
            }
            set
            {
                // Uses the same detach-then-attach order as the other navigation setters: the
                // field is cleared before Remove and set before Add, so a call back into this
                // setter finds no change.
                if (_EmployeePayrollDetails != value)
                {
                    var previousParent = _EmployeePayrollDetails;

                    this.SendPropertyChanging();

                    if (previousParent != null)
                    {
                        _EmployeePayrollDetails = null;
                        previousParent.EmployeePayrollDetailsEntitlementAccrual.Remove(this);
                    }

                    _EmployeePayrollDetails = value;

                    if (value != null)
                    {
                        value.EmployeePayrollDetailsEntitlementAccrual.Add(this);
                        // Writes the backing field, not the EmployeePayrollDetailsId property, so
                        // only the EmployeePayrollDetails change is announced. A parent whose
                        // RecordID is still 0 gives an id of 0 here.
                        _EmployeePayrollDetailsId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        // Clearing the parent resets the id to 0.
                        _EmployeePayrollDetailsId = default(int);
                    }

                    this.SendPropertyChanged("EmployeePayrollDetails");

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped(NavigationProperty = true)]
        private PayrollCategory PayrollCategory
        {
            get
            {
                if (_LazyLoader != null)
                    _LazyLoader.Load(this, "PayrollCategory");

                if (_LoadInvoker != null)
                    _LoadInvoker.Invoke(this._PayrollCategory);
                
                            

                return _PayrollCategory;
            }
            set
            {
                if (!object.ReferenceEquals(_PayrollCategory, value))
                {
                    SendPropertyChanging();
                    _PayrollCategory = value;
                    this.SendPropertyChanged("PayrollCategory");

                    // The id is updated after PropertyChanged is raised, so a handler for
                    // "PayrollCategory" still sees the previous EntitlementPayrollCategoryId.
                    if (value != null)
                    {
                        _EntitlementPayrollCategoryId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _EntitlementPayrollCategoryId = default(int);
                    }

                    ((IEntityServices)this).ForceDetectChanges();
                }
                
            }
        }

        /// <summary>
        /// Navigation setters in these entities read RealId from a related entity to fill their
        /// foreign keys; for this entity it is the RecordID.
        /// </summary>
        int IEntityServices.RealId => _RecordID;
	    
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Fills only the services that are still null. Services passed to the lazy-loading
        /// constructor are kept, and each factory is invoked only when its slot is empty.
        /// </summary>
        void IEntityServices.SetServices(Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            if (_LazyLoader == null)
                _LazyLoader = lazyLoader();
            if (_LoadInvoker == null)
                _LoadInvoker = loadInvoker();
            if (_ForceDetectChanges == null)
                _ForceDetectChanges = forceDetectChanges();
        }

        /// <summary>
        /// After this call, navigation getters return their fields without loading, and
        /// ForceDetectChanges does nothing until SetServices runs again.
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
                _ForceDetectChanges.ForceDetectChanges();
        }

        void IEntityServices.ResetEntityId()
        {
            // Sets the key directly and bypasses the RecordID setter, so no change events fire and
            // change detection is not forced.
            _RecordID = 0;
        }

        #region Code from Partial Class

        /// <summary>
        /// Public copy constructor. this() runs first, so the copy gets its own PropertyChanged
        /// subscription but no lazy loader, load invoker or change-detection service.
        /// </summary>
        public EmployeePayrollDetailsEntitlementAccrual(EmployeePayrollDetailsEntitlementAccrual other) : this()
        {
            this.Copy(other);
        }

        public override int Id
        {
            // Reports the same RecordID that RealId does.
            get { return _RecordID; }
        }

        #endregion Code from Partial Class

        protected void Copy(EmployeePayrollDetailsEntitlementAccrual other)
        {
            // All field copying is delegated to the inherited CopyEntity.
            this.CopyEntity(other);
        }

        #region ICloneable<ISAPIEmployeePayrollDetailsEntitlementAccrual> Members

        /// <summary>
        /// Creates a sparse copy of this instance
        /// We use this cloned version when updating this because
        /// EF will only send updates for the properties we change versus the entire object.
        /// </summary>
        /// <returns>
        /// A copy of this instance
        /// </returns>
        public ISAPIEmployeePayrollDetailsEntitlementAccrual Clone()
        {
            return new EmployeePayrollDetailsEntitlementAccrual(this);
        }

        #endregion
    }
}
