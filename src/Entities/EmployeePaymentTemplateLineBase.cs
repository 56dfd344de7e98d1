using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Base class of the employee payment template lines, mapped to the EmployeePaymentTemplateLine table.
    /// </summary>
    [Serializable]
    [Table("EmployeePaymentTemplateLine")]
    public partial class EmployeePaymentTemplateLineBase : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPIEmployeePaymentTemplateLineBase, IEmployeePaymentTemplateLineBase
    {
        /// <summary>
        /// The instance type identifiers.
        /// </summary>
        [NonSerialized]
        public static IEnumerable<int> EmployeePaymentTemplateLineBase_TypeIds = new List<int>{1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13};

        /// <summary>
        /// Exposed to the context through IEntityServices.RealId; a value of 0 means the record has
        /// not been saved yet.
        /// </summary>
        protected int _RecordID;

		private byte[] _ChangeCtr;

		/// <summary>
		/// Discriminator column
		/// </summary>
		/// <exclude />
        protected int _Type;

		private int _EmployeePaymentTemplateId;

		private EmployeePaymentTemplate _EmployeePaymentTemplate;

		/// <summary>
		/// Excluded from serialization so subscribers are not carried along when the entity is
		/// serialized.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the lazy loader.
        /// </summary>
        [NonSerialized]
        protected ILazyLoader _LazyLoader;
        /// <summary>
        /// Gets or sets the load invoker.
        /// </summary>
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        /// <summary>
        /// Gets or sets a _ForceDetectChanges.
        /// </summary>
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        /// <summary>
        /// One shared instance serves every changing notification; listeners receive an empty
        /// property name and cannot tell which property is changing.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private void OnCreated() 
		{
			PropertyChanged += OnPropertyChangedEvent;
		}

		/// <summary>
        /// Creates a new EmployeePaymentTemplateLineBase instance.
        /// </summary>
	    public EmployeePaymentTemplateLineBase() : this(null, null)
        {
        }

		/// <summary>
        /// Creates a new EmployeePaymentTemplateLineBase instance.
        /// </summary>
        /// <param name="lazyLoader">The lazy loader service.</param>
        /// <param name="loadInvoker">The load invoker</param>
        /// <exclude />
		public EmployeePaymentTemplateLineBase(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
		{
            _LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
            _EmployeePaymentTemplate = null;
			OnCreated();
            // Set after OnCreated; derived constructors assign _Type again after this to give
            // their own discriminator.
            _Type = 10;
        }
                
		/// <summary>
		/// Primary key (type part of composite key if present) in entities with optimistic concurrency.
		/// </summary>
		[Mapped]
		[Key]
		[Column("RecordID")]
		public int RecordID
		{
			get { return _RecordID; }
			set
			{
				if(_RecordID == value)
				{
					return;
				}

				SendPropertyChanging();
				_RecordID = value;
				SendPropertyChanged("RecordID");
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		/// <summary>
		/// Timestamp for entities with optimistic concurrency.
		/// </summary>
		[Mapped]
		[Timestamp]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get { return _ChangeCtr; }
			set
			{
				// Compares array references, not contents, so a new array with the same bytes
				// still raises change events.
				if(_ChangeCtr == value)
				{
					return;
				}

				SendPropertyChanging();
				_ChangeCtr = value;
				SendPropertyChanged("ChangeCtr");
				((IEntityServices)this).ForceDetectChanges();
			}
		}

        /// <summary>Gets or sets the Type property.</summary>
        [Mapped]
		[Column("Type")]
        public int Type
        {
			get { return _Type; }
			set
			{
				// The discriminator is fixed by the constructor; writing the same value is
				// accepted, which lets the value loaded from the database pass through.
				if (_Type == value)
				{
					return;
				}

                // Any different value throws, so a row can never be turned into another line type
                // by setting Type.
                throw new HuxleyDataException(ExceptionCodes.HUX10010, "Invalid Discriminator Value", value);
			}
		}

        /// <summary>Gets or sets the EmployeePaymentTemplateId property.</summary>
        [Mapped]
		[Column("EmployeePaymentTemplateId")]
		public int EmployeePaymentTemplateId
		{
			get { return _EmployeePaymentTemplateId; }
			set
			{
				if(_EmployeePaymentTemplateId == value)
				{
					return;
				}

				SendPropertyChanging();
				_EmployeePaymentTemplateId = value;
				SendPropertyChanged("EmployeePaymentTemplateId");
				((IEntityServices)this).ForceDetectChanges();
			}
		}

				[Mapped]
    	public EmployeePaymentTemplate EmployeePaymentTemplate
		{
			get
			{
				_LazyLoader?.Load(this, "EmployeePaymentTemplate");
				_LoadInvoker?.Invoke(_EmployeePaymentTemplate);
				return _EmployeePaymentTemplate;
			}
			set
			{
				// The old parent is captured first because the field is cleared before it is
				// detached from the parent's collection.
				var current = _EmployeePaymentTemplate;

				if(ReferenceEquals(current, value))
				{
					return;
				}

				SendPropertyChanging();
				if(current != null)
				{
					// The field is cleared before Remove so that any handler running during
					// removal sees the line as already detached.
					_EmployeePaymentTemplate = null;
					current.EmployeePaymentTemplateLine.Remove(this);
				}

				_EmployeePaymentTemplate = value;

				if(value != null)
				{
					// Adding to the new parent's collection keeps both ends of the relationship
					// consistent in memory.
					value.EmployeePaymentTemplateLine.Add(this);
                    // Takes the parent's RecordID, which is still 0 if the parent has not been
                    // saved.
                    _EmployeePaymentTemplateId = ((IEntityServices)value).RealId;
				}
				else
				{
					_EmployeePaymentTemplateId = 0;
				}

                SendPropertyChanged("EmployeePaymentTemplate");
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		/// <summary>
        /// Gets a value indicating if this line is a temporary line.
        /// </summary>
		public bool IsTemporary { get; set; }

		/// <summary>
		/// Copy constructor.
		/// </summary>
		protected EmployeePaymentTemplateLineBase(EmployeePaymentTemplateLineBase source)
			: this()
		{
			Copy(source);
		}

		/// <summary>
		/// Make a copy of the object
		/// </summary>
		/// <param name="other">The one to copy</param>
		/// <exclude />
		protected void Copy(EmployeePaymentTemplateLineBase other)
		{
			CopyEntity(other);
		}

        /// <summary>
        /// Clones the current object.
        /// </summary>
        /// <returns></returns>
        public virtual ISAPIEmployeePaymentTemplateLineBase Clone()
        {
            // The base type stands for no concrete line, so only subclasses can produce a clone.
            throw new InvalidOperationException("Base line cannot be created.");
        }

        int IEntityServices.RealId
        {
            get { return _RecordID; }
        }

        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            // Each service is created only when it is missing, so services already injected
            // through the constructor are kept and the factories are not called again.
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
        /// Drops the context services so the entity no longer lazy-loads or triggers change
        /// detection, for example once it is detached.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        void IEntityServices.ForceDetectChanges()
        {
            // Does nothing while no detector is set, such as on a new entity that has not been
            // attached.
            if (_ForceDetectChanges != null)
            {
                _ForceDetectChanges.ForceDetectChanges();
            }
        }

        void IEntityServices.ResetEntityId()
        {
            // Only the field is reset, with no change events; the entity then looks unsaved, for
            // example so a copy can be inserted as a new row.
            _RecordID = 0;
        }

        /// <summary>
        /// Gets the id of the object.
        /// </summary>
        public override int Id => RecordID;

		/// <summary>
        /// Raises the <see cref="PropertyChanging"/> event.
        /// </summary>
		protected virtual void SendPropertyChanging()
		{
			PropertyChanging?.Invoke(this, emptyChangingEventArgs);
		}

		/// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
    }
}
