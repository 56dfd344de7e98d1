/*
 * Defines the stored line of an employee payment event, kept in the EmployeePaymentEventLine
 * table, where a Type column picks the kind of line. Every mapped setter follows one pattern: it
 * skips equal values, raises PropertyChanging, writes the field, raises PropertyChanged, then asks
 * the attached change detector to rescan. The lazy loader, load invoker and change detector come
 * from a constructor or SetServices, and the navigation getters and setters read them. The
 * EmployeePaymentEvent setter keeps the event's line collection, the navigation and the foreign
 * key in step. Clone and DuplicateItem build copies through the protected copy constructors.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using VALNEVIK.Huxley.API;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities.PayrollAU;
    using VALNEVIK.Huxley.BusinessLayer.API;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
    using VALNEVIK.Huxley.Utilities.Context;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Microsoft.EntityFrameworkCore.Infrastructure;

    [Serializable()]
    [Table("EmployeePaymentEventLine")]
    public partial class EmployeePaymentEventLineBase : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPIEmployeePaymentEventLineBase, IEmployeePaymentEventLineBase, ICloneable<ISAPIEmployeePaymentEventLineBase>, IEmployeePaymentEventLineFacet, ILine<EmployeePaymentEvent>, ICloneable<ILine>, ICloneable<EmployeePaymentEventLineBase>
    {
        /// <summary>
        /// Lists every discriminator value the line table may hold for this hierarchy. The kinds in
        /// this document use 7, 8 and 9, and a plain base line uses 10.
        /// </summary>
        [NonSerialized]
        public static IEnumerable<int> EmployeePaymentEventLineBase_TypeIds = new List<int> { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 };

        #region Private Class Variable Declarations
        /// <summary>
        /// Primary key. Id and IEntityServices.RealId also return it, and ResetEntityId and
        /// Duplicate set it back to 0.
        /// </summary>
        protected Int32 _RecordID;
        private Byte[] _ChangeCtr;
        /// <summary>
        /// Discriminator. It is protected so each line kind can set it in its constructor, because
        /// the public setter refuses any new value.
        /// </summary>
        protected Int32 _Type;
        private Int32 _EmployeePaymentEventId;

        /// <summary>
        /// Navigation to the owning event. The EmployeePaymentEvent setter keeps it in step with
        /// _EmployeePaymentEventId.
        /// </summary>
        private EmployeePaymentEvent _EmployeePaymentEvent;
        #endregion Private Class Variable Declarations

        #region Non Standard Class Variable Declarations

        /// <summary>
        /// One shared instance with an empty name, so every PropertyChanging notification names no
        /// specific property and needs no new argument object per change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        [NonSerialized]
        protected ILazyLoader _LazyLoader;

        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;

        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        /// <summary>
        /// Backing field of Parent. It is a plain reference, separate from the mapped
        /// EmployeePaymentEvent navigation, and it raises no change notifications.
        /// </summary>
        private EmployeePaymentEvent _parent;
        #endregion Non Standard Class Variable Declarations

        #region Constructors

        private void OnCreated()
        {
            // Hooks this instance's own handler, so every SendPropertyChanged call below also
            // reaches OnPropertyChangedEvent.
            PropertyChanged += OnPropertyChangedEvent;
        }

        public EmployeePaymentEventLineBase()
        {
            this._EmployeePaymentEvent = null;
            // A plain base line takes discriminator 10. Derived constructors overwrite _Type after
            // this runs.
            this._Type = 10;
            OnCreated();
        }

        public EmployeePaymentEventLineBase(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            // this() runs first, so the defaults are in place before the services.
            // _ForceDetectChanges stays null until SetServices supplies it, so until then setters
            // only raise events.
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
        #endregion Constructors

        #region Exposed Properties
        [Mapped]
        [Key]
        [Column("RecordID")]
        public Int32 RecordID
        {
            get
            {
                return this._RecordID;
            }
            set
            {
                // Equal values return early, so no events fire and no rescan is requested.
                if (this._RecordID != value)
                {
                    SendPropertyChanging();
                    this._RecordID = value;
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
                return this._ChangeCtr;
            }
            set
            {
                // Byte arrays are compared by reference, so a new array with the same bytes still
                // counts as a change.
                if (this._ChangeCtr != value)
                {
                    SendPropertyChanging();
                    this._ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("Type")]
        public Int32 Type
        {
            get
            {
                return this._Type;
            }
            set
            {
                // Any value other than the current one throws, so the discriminator can only
                // change through _Type. Assigning the current value does nothing.
                if (this._Type != value)
                {
                    throw new HuxleyDataException(ExceptionCodes.PersistenceDiscriminatorIllegalUpdate, "Invalid Discriminator Value", value);
                }
            }
        }


        [Mapped]
        [Column("EmployeePaymentEventId")]
        public Int32 EmployeePaymentEventId
        {
            get
            {
                return this._EmployeePaymentEventId;
            }
            set
            {
                if (_EmployeePaymentEventId != value)
                {
                    SendPropertyChanging();
                    this._EmployeePaymentEventId = value;
                    SendPropertyChanged("EmployeePaymentEventId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        public EmployeePaymentEvent EmployeePaymentEvent
        {
            get
            {
                // The lazy loader may fill _EmployeePaymentEvent first. The load invoker then
                // receives whatever the field holds, which may be null.
                if (_LazyLoader != null)
                {
                    _LazyLoader.Load(this, "EmployeePaymentEvent");
                }
                if (_LoadInvoker != null)
                {
                    _LoadInvoker.Invoke(this._EmployeePaymentEvent);
                }
                return this._EmployeePaymentEvent;
            }
            set
            {
                EmployeePaymentEvent tempValue = this._EmployeePaymentEvent;
                // Only a different instance starts the update; assigning the same event again does
                // nothing.
                if (!object.ReferenceEquals(tempValue, value))
                {
                    SendPropertyChanging();
                    if (tempValue != null)
                    {
                        // The field is cleared before the old event's
                        // EmployeePaymentEventLine.Remove runs, so during that call this line no
                        // longer points at the old event.
                        this._EmployeePaymentEvent = null;
                        tempValue.EmployeePaymentEventLine.Remove(this);
                    }
                    this._EmployeePaymentEvent = value;
                    if (value != null)
                    {
                        // Adds this line to the new event's collection and copies the event's
                        // RealId as the key. For example, an event whose RealId is 42 gives
                        // EmployeePaymentEventId 42. The key field is written directly, so no
                        // EmployeePaymentEventId notification fires.
                        value.EmployeePaymentEventLine.Add(this);
                        this._EmployeePaymentEventId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        // Detaching the line clears the key to 0.
                        this._EmployeePaymentEventId = 0;
                    }
                    SendPropertyChanged("EmployeePaymentEvent");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        #endregion Exposed Properties

        #region IEntityServices Members

        /// <summary>
        /// Hands the stored key to other entities' navigation setters, which copy it into their
        /// foreign-key fields.
        /// </summary>
        int IEntityServices.RealId
        {
            get
            {
                return this._RecordID;
            }
        }

        #endregion IEntityServices Members

        #region Property Changing/Changed

        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before each field write in the mapped setters.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if (this.PropertyChanging != null)
                this.PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Builds new arguments on each call, carrying the property's name.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion Property Changing/Changed

        #region IEntityServices support
        /// <summary>
        /// Fills only empty slots, so services passed to the constructor are kept and each factory
        /// runs only when its slot is null.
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
        /// After this, navigation getters stop lazy loading and setters stop requesting rescans
        /// until SetServices is called again.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        /// <summary>
        /// Does nothing when no change detector is attached, as is the case right after
        /// construction.
        /// </summary>
        void IEntityServices.ForceDetectChanges()
        {
            if (_ForceDetectChanges != null)
            {
                _ForceDetectChanges.ForceDetectChanges();
            }
        }

        /// <summary>
        /// Writes the field directly, so, unlike Duplicate, it raises no change events and requests
        /// no rescan.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = 0;
        }
        #endregion IEntityServices support

        #region Exposed Business Object implementations
        /// <summary>
        /// Gives BusinessObject callers the same key as RecordID.
        /// </summary>
        public override int Id
        {
            get
            {
                return this.RecordID;
            }
        }
        #endregion Exposed Business Object implementations
        #region Exposed ILine implementations
        /// <summary>
        /// Reverses the line so that a debit transaction line would become a credit.
        /// </summary>
        /// <remarks>Designed to be overriden by calsses that extend EmployeePaymentEventLine to provide reversal methods for employee payment event lines if needed.</remarks>
        public virtual void Reverse()
        {
        }
        #endregion Exposed ILine implementations
        #region Duplication/Copy Constructors
        /// <summary>
        /// A plain copy keeps the source's RecordID.
        /// </summary>
        protected EmployeePaymentEventLineBase(EmployeePaymentEventLineBase source)
			: this(source, false)
		{
		}
		/// <summary>
		/// this() sets the default Type and hooks the change handler before the source is copied
		/// in.
		/// </summary>
		protected EmployeePaymentEventLineBase(EmployeePaymentEventLineBase source, bool duplicateItem)
			: this()
		{
			if (duplicateItem)
			{
				Duplicate(source);
			}
			else
			{
				Copy(source);
			}
		}

		protected void Copy(EmployeePaymentEventLineBase other)
        {
            CopyEntity(other);
        }

		/// <summary>
		/// RecordID is reset through its setter after the copy. A source with key 42 therefore
		/// gives 0, raises changing and changed events and requests a rescan.
		/// </summary>
		protected void Duplicate(EmployeePaymentEventLineBase other)
		{
			CopyEntity(other);
			RecordID = 0;
        }
        #endregion Duplication/Copy Constructors
        #region IEmployeePaymentEventLineBase Members

        /// <summary>
        /// A base line reports no category; the line kinds override this with their own category
        /// key.
        /// </summary>
        public virtual int FacetPayrollCategoryId
        {
            get { return 0; }
        }

        /// <summary>
        /// Default category type for a line that is not one of the overriding kinds.
        /// </summary>
        public virtual PayrollCategoryType FacetPayrollCategoryType
        {
            get { return PayrollCategoryType.EmployeePaymentEventIncomeLine; }
        }
        #endregion IEmployeePaymentEventLineBase Members

        #region ICloneable<ILine> Members

        ILine ICloneable<ILine>.Clone()
        {
            // Goes through the virtual Clone, so a derived line returns a copy of its own type.
            return (ILine)Clone();
        }

        /// <summary>
        /// Casting to EmployeePaymentEvent throws InvalidCastException for any other
        /// ILineCollection; null passes through.
        /// </summary>
        ILineCollection ILine.Parent
        {
            get
            {
                return this.Parent;
            }
            set
            {
                this.Parent = (EmployeePaymentEvent)value;
            }
        }

        public EmployeePaymentEvent Parent
        {
            get
            {
                return this._parent;
            }

            set
            {
                this._parent = value;
            }
        }
        #endregion

        #region ICloneable<EmployeePaymentEventLine> Members

        /// <summary>
        /// Always builds a base instance, even when called on a derived line, unlike the virtual
        /// Clone.
        /// </summary>
        EmployeePaymentEventLineBase ICloneable<EmployeePaymentEventLineBase>.Clone()
        {
            return new EmployeePaymentEventLineBase(this);
        }

        #endregion

        /// <summary>
        /// A copy that keeps the key; the line kinds override it to keep their own type.
        /// </summary>
        public virtual ISAPIEmployeePaymentEventLineBase Clone()
        {
            return new EmployeePaymentEventLineBase(this);
        }

        /// <summary>
        /// A new unsaved copy (RecordID 0); the line kinds override it to keep their own type.
        /// </summary>
        public virtual ISAPIEmployeePaymentEventLineBase DuplicateItem()
        {
            return new EmployeePaymentEventLineBase(this, true);
        }
    }
}
