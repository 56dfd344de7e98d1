/*
 * Maps one database row that groups monthly decimal register values for a year, an employee
 * payroll details record and a payroll category, and keeps those values in step with child row
 * entities. Property setters raise change events and ask an injected detector to rescan, while
 * navigation getters first ask injected loaders to fill related data. The base class works through
 * delegates wired in OnCreated: a getter for the child rows, two mappers between rows and register
 * value objects, and an updater. Before saving, PrepareForInsert and PrepareForUpdate copy the
 * register values onto the child rows, adding rows only when none exist.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System.Collections.Generic;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities.PayrollAU;
    using VALNEVIK.Huxley.API.Enums;
    using VALNEVIK.Huxley.API.Services.PayrollAU;
    using VALNEVIK.Huxley.API.ValueObjects;
    using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
	using VALNEVIK.Huxley.Services.API.Entities;
	using VALNEVIK.Huxley.Utilities;
	using VALNEVIK.Huxley.Utilities.Collections;
	using VALNEVIK.Huxley.Utilities.Context;
    using System;
    using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using System.Linq;
    using Microsoft.EntityFrameworkCore.Infrastructure;

    [Serializable]
    [Table("EmployeePayrollCategoryRegisters")]
	public class EmployeePayrollCategoryRegisters: RegistersBase<IDecimalRegister, DecimalRegisterVO, EmployeePayrollCategoryRegister>, IEmployeePayrollCategoryRegisters, INotifyPropertyChanging, INotifyPropertyChanged, IBusinessEntity, IEntityServices, ISAPIEmployeePayrollCategoryRegisters
	{
        /// <summary>
        /// One shared instance is passed with every changing notification, so handlers of
        /// PropertyChanging cannot tell which property is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		private int _RecordID;
		private byte[] _ChangeCtr;
		private int _EmployeePayrollDetailsId;
		private int _PayrollCategoryId;
		private int _PayrollCategoryType;
		private int _Year;
		
		private EmployeePayrollDetails _EmployeePayrollDetails;
		
		/// <summary>
		/// PayrollCategory is left out of serialization, while EmployeePayrollDetails and the child
		/// row collection are kept.
		/// </summary>
		[NonSerialized]
        private PayrollCategory _PayrollCategory;
		
		private ICollection<EmployeePayrollCategoryRegister> _EmployeePayrollCategoryRegister;


        /// <summary>
        /// The three service fields are not serialized. They come from the two-argument constructor
        /// or from IEntityServices.SetServices. While they are null, navigation getters return
        /// fields as they stand and setters skip change detection.
        /// </summary>
        [NonSerialized]
        protected ILazyLoader _LazyLoader;

        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;

        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        /// <summary>
        /// Plain backing field: it has no mapping attribute and no change notification.
        /// </summary>
        private int? _wageType;

        /// <summary>
        /// Built on the first GetKey call and then reused. Later changes to Year, the ids or the
        /// type do not rebuild it.
        /// </summary>
        private EmployeePayrollCategoryRegistersKey _registerKey;


        /// <summary>
        /// The row getter is a lambda over the property, so each call reads the current collection,
        /// including one replaced through the setter. This must run in every constructor before the
        /// base class uses its delegates.
        /// </summary>
        private void OnCreated()
        {
            PropertyChanged += OnPropertyChangedEvent;
            _dataEntityGetter = () => this.EmployeePayrollCategoryRegister;
            _dataEntityToValueObjectTransform = EmployeePayrollCategoryRegisterMappers.CreateValueObject;
            _voToDataEntityTransform = EmployeePayrollCategoryRegisterMappers.CreateDataEntity;
            _voToDataEntityMapper = EmployeePayrollCategoryRegisterMappers.TransformValueObjectToDataEntity;
        }

		public EmployeePayrollCategoryRegisters()
		{
			this._EmployeePayrollDetails = null;
			this._PayrollCategory = null;
			// Adding a row to this set calls attach_EmployeePayrollCategoryRegister, which sets
			// the row's back-reference to this object. Removing a row calls
			// detach_EmployeePayrollCategoryRegister, which clears it.
			this._EmployeePayrollCategoryRegister = new NotifyingHashSet<EmployeePayrollCategoryRegister>(this, attach_EmployeePayrollCategoryRegister, detach_EmployeePayrollCategoryRegister);
            OnCreated();
		}

        /// <summary>
        /// _ForceDetectChanges is not set here. It stays null until SetServices supplies it.
        /// </summary>
        public EmployeePayrollCategoryRegisters(
            ILazyLoader lazyLoader,
            ILoadInvoker loadInvoker
            ) : this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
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
				// Every scalar setter follows the same order: it returns early when the value is
				// unchanged, raises changing, assigns, raises changed, then forces change
				// detection.
				if ((_RecordID != value))
				{
                    SendPropertyChanging();
					this._RecordID = value;
                    SendPropertyChanged("RecordID");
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
				// Arrays are compared by reference, so a new array with identical bytes still
				// counts as a change.
				if ((_ChangeCtr != value))
				{
                    SendPropertyChanging();
					this._ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();
                }
			}
		}
		
		[MappedAttribute()]
		[Column("EmployeePayrollDetailsId")]
		public int EmployeePayrollDetailsId
		{
			get
			{
				return this._EmployeePayrollDetailsId;
			}
			set
			{
				if ((_EmployeePayrollDetailsId != value))
				{
                    SendPropertyChanging();
					this._EmployeePayrollDetailsId = value;
                    SendPropertyChanged("EmployeePayrollDetailsId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
			}
		}
		
		[MappedAttribute()]
		[Column("PayrollCategoryId")]
		public int PayrollCategoryId
		{
			get
			{
				return this._PayrollCategoryId;
			}
			set
			{
				if ((_PayrollCategoryId != value))
				{
                    SendPropertyChanging();
					this._PayrollCategoryId = value;
                    SendPropertyChanged("PayrollCategoryId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
			}
		}
		
		[MappedAttribute()]
		[Column("PayrollCategoryType")]
		public int PayrollCategoryType
		{
			get
			{
				return this._PayrollCategoryType;
			}
			set
			{
				if ((_PayrollCategoryType != value))
				{
                    SendPropertyChanging();
					this._PayrollCategoryType = value;
                    SendPropertyChanged("PayrollCategoryType");
                    ((IEntityServices)this).ForceDetectChanges();
                }
			}
		}
		
		[MappedAttribute()]
		[Column("Year")]
		public int Year
		{
			get
			{
				return this._Year;
			}
			set
			{
				if ((_Year != value))
				{
                    SendPropertyChanging();
					this._Year = value;
                    SendPropertyChanged("Year");
                    ((IEntityServices)this).ForceDetectChanges();
                }
			}
		}
		
		[MappedAttribute()]
		public EmployeePayrollDetails EmployeePayrollDetails
		{
			get
			{
                // The lazy loader fills the field first. The load invoker then receives whatever
                // the field holds, which may still be null.
                if (_LazyLoader != null)
                {
                    _LazyLoader.Load(this, "EmployeePayrollDetails");
                }

                if (_LoadInvoker != null)
                {
                    _LoadInvoker.Invoke(_EmployeePayrollDetails);
                }
                return this._EmployeePayrollDetails;
			}
			set
			{
				EmployeePayrollDetails previousValue = this._EmployeePayrollDetails;
				// This keeps both sides of the relation in step. The object leaves the old
				// parent's collection and joins the new one, and the foreign key is copied from
				// the new parent at that moment. Setting null resets the key to 0.
				if ((object)previousValue != (object)value)
				{
                    SendPropertyChanging();
					if ((previousValue != null))
					{
						// The field is cleared before Remove, so any callback fired by the parent
						// collection during removal sees no parent.
						this._EmployeePayrollDetails = null;
						previousValue.EmployeePayrollCategoryRegisters.Remove(this);
					}

					this._EmployeePayrollDetails = value;
					if ((value != null))
					{
						value.EmployeePayrollCategoryRegisters.Add(this);
						_EmployeePayrollDetailsId = ((IEntityServices)value).RealId;
					}
					else
					{
						_EmployeePayrollDetailsId = default(int);
					}
                    SendPropertyChanged("EmployeePayrollDetails");
                    ((IEntityServices)this).ForceDetectChanges();
                }
			}
		}
		
		[MappedAttribute()]
		private PayrollCategory PayrollCategory
		{
			get
			{
                if (_LazyLoader != null)
                {
                    _LazyLoader.Load(this, "PayrollCategory");
                }

                if (_LoadInvoker != null)
                {
                    _LoadInvoker.Invoke(_PayrollCategory);
                }
                return this._PayrollCategory;
			}
			set
			{
				if ((_PayrollCategory != value))
				{
                    SendPropertyChanging();
					this._PayrollCategory = value;
                    SendPropertyChanged("PayrollCategory");
					if ((value != null))
					{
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
		
		[MappedAttribute()]
		public ICollection<EmployeePayrollCategoryRegister> EmployeePayrollCategoryRegister
		{
			get
			{
                if (_LazyLoader != null)
                {
                    _LazyLoader.Load(this, "EmployeePayrollCategoryRegister");
                }

                if (_LoadInvoker != null)
                {
                    _LoadInvoker.Invoke(_EmployeePayrollCategoryRegister);
                }
                return this._EmployeePayrollCategoryRegister;
			}
			set
			{
				// A replacement set gets this object's services only when it is a
				// NotifyingHashSet. Any other collection is stored without attach or detach hooks.
				_EmployeePayrollCategoryRegister = value;
                (_EmployeePayrollCategoryRegister as NotifyingHashSet<EmployeePayrollCategoryRegister>)?.InjectEntityServices(this);
                ((IEntityServices)this).ForceDetectChanges();
            }
		}

        /// <summary>
        /// Identity is RecordID, which is 0 until a value is assigned.
        /// </summary>
        int IEntityServices.RealId => _RecordID;

        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;
			
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;


        protected virtual void SendPropertyChanging()
        {
            if (PropertyChanging != null)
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
        /// Only the changing event is raised here. The change itself shows up through the row's own
        /// back-reference setter.
        /// </summary>
        private void attach_EmployeePayrollCategoryRegister(EmployeePayrollCategoryRegister entity)
        {
            SendPropertyChanging();
            entity.EmployeePayrollCategoryRegisters = this;
        }

        private void detach_EmployeePayrollCategoryRegister(EmployeePayrollCategoryRegister entity)
		{
            SendPropertyChanging();
            entity.EmployeePayrollCategoryRegisters = null;
		}

        /// <summary>
        /// Each factory runs only when its field is still null, so services passed to the
        /// constructor are kept.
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
        /// With services cleared, navigation getters stop loading and setters stop forcing change
        /// detection.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            this._LazyLoader = null;
            this._LoadInvoker = null;
            this._ForceDetectChanges = null;
        }

        void IEntityServices.ForceDetectChanges()
        {
            if (_ForceDetectChanges != null)
            {
                _ForceDetectChanges.ForceDetectChanges();
            }
        }

        void IEntityServices.ResetEntityId()
        {
            // Writes the field directly, so no events are raised and no change detection is
            // forced.
            this._RecordID = default(int);
        }

        
        /// <summary>
        /// Values go through the property setters, so change events reach the handler subscribed in
        /// OnCreated. No detection is forced, since services are not yet set.
        /// </summary>
        public EmployeePayrollCategoryRegisters(
			int year,
			int employeePayrollDetailsId,
			int payrollCategoryId,
			PayrollCategoryType payrollCategoryType) : this()
        {
			this.Year = year;
			this.EmployeePayrollDetailsId = employeePayrollDetailsId;
            this.PayrollCategoryId = payrollCategoryId;
            this.PayrollCategoryType = (int)payrollCategoryType;
        }
        
        
        public int? WageType
        {
            get => _wageType;
            set { _wageType = value; }
        }

        public EmployeePayrollCategoryRegistersKey GetKey()
        {
            if (_registerKey != null)
            {
                return _registerKey;
            }

            // The stored int is cast back to the enum for the key.
            _registerKey = new EmployeePayrollCategoryRegistersKey(this.Year, this.EmployeePayrollDetailsId, this.PayrollCategoryId, (PayrollCategoryType)this.PayrollCategoryType);
            return _registerKey;
        }

        public EmployeePayrollCategoryRegisters(
			int year, 
			int employeePayrollDetailsId, 
			int payrollCategoryId, 
			PayrollCategoryType payrollCategoryType, 
			IEnumerable<IDecimalRegister> registers) : this()
        {
			this.Year = year;
			this.EmployeePayrollDetailsId = employeePayrollDetailsId;
            this.PayrollCategoryId = payrollCategoryId;
            this.PayrollCategoryType = (int)payrollCategoryType;				
				
		    // Each incoming register becomes a new value object of month, activity and adjustment.
		    // Storing the list here makes Registers return it instead of building it from the
		    // child rows.
		    this._registers = registers.Select(r => new DecimalRegisterVO(r.MonthId, r.Activity.Value, r.Adjustment.Value)).Cast<IDecimalRegister>().ToList();
        }
		public override int Id => RecordID;

	    /// <summary>
	    /// Copy runs after the parameterless constructor has created the row set and wired the
	    /// delegates.
	    /// </summary>
	    protected EmployeePayrollCategoryRegisters(EmployeePayrollCategoryRegisters source) : this()
	    {
	        this.Copy(source);
	    }

	    public ISAPIEmployeePayrollCategoryRegisters Clone()
	    {
	        return new EmployeePayrollCategoryRegisters(this);
	    }

	    PayrollCategoryType IEmployeePayrollCategoryRegisters.PayrollCategoryType => (PayrollCategoryType)this.PayrollCategoryType;

	    /// <summary>
	    /// Registers are ordered by MonthId, and this index shift starts the sequence at month
	    /// value 7. For example, 7 gives index 0, 12 gives index 5, 1 gives index 6 and 6 gives
	    /// index 11. ElementAt throws when the list is shorter than the index.
	    /// </summary>
	    public IDecimalRegister MonthlyValue(MonthsOfYear month)
	    {
	        int monthAsInt = (int) month;

	        var registerMonth = monthAsInt <= 6 ? 
                monthAsInt + 5
                : monthAsInt - 7;

            return this.Registers.ElementAt(registerMonth);
	    }
        
		/// <summary>
		/// Built once from the current rows, converted to value objects and ordered by MonthId,
		/// then cached. Rows added later are not reflected unless _registers is reset.
		/// </summary>
		public override IEnumerable<IDecimalRegister> Registers => _registers ?? (_registers = new List<IDecimalRegister>(_dataEntityGetter()
                    .Select(r => _dataEntityToValueObjectTransform(r) )
                    .OrderBy(a => a.MonthId)));

	    public override void PrepareForInsert()
	    {
		    // The base step runs before child rows are created or updated.
		    base.PrepareForInsert();
		    CreateRegisterDataEntities();
	    }

	    /// <summary>
	    /// When rows already exist they are updated in place rather than added again, which avoids
	    /// duplicate monthly rows on a second insert preparation. Otherwise one row is created per
	    /// register value object. With no registers loaded into _registers (null), Registers is
	    /// built from the empty rows, so nothing is added.
	    /// </summary>
	    private void CreateRegisterDataEntities()
	    {
		    var entities = this._dataEntityGetter();
            // Any existing row switches this call to updating in place.
            if (entities.Any())
		    {
			    UpdateEntitiesFromRegisters(entities);
			    return;
		    }

			entities
			    .AddRange(Registers.Select(r => _voToDataEntityTransform(r)));
	    }

	    private void UpdateEntitiesFromRegisters(ICollection<EmployeePayrollCategoryRegister> entities)
	    {
		    // Count() and ElementAt rerun the enumeration on every pass. ElementAt on entities
		    // throws if there are fewer rows than registers.
		    for (int i = 0; i < this.Registers.Count(); i++)
		    {
			    var register = this.Registers.ElementAt(i);
			    var entity = entities.ElementAt(i);

			    // A new row is paired with the register at the same position in the set's
			    // enumeration order. A saved row is matched by month instead, and First throws
			    // when no row has that month.
			    if (entity.RecordID.IsNew())
			    {
				    EmployeePayrollCategoryRegisterMappers.UpdateDataEntity(entity, register);
			    }
			    else
			    {
				    var registerMonthId = register.MonthId;

                    EmployeePayrollCategoryRegisterMappers.UpdateDataEntity(
                        entities.First(
                            a => a.Month == registerMonthId),
                        register);
			    }
		    }
	    }

        /// <summary>
        /// The base step runs first, then register values are copied onto the existing rows. No
        /// rows are added here.
        /// </summary>
        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();
            
            var dataEntities = _dataEntityGetter(); 
            UpdateEntitiesFromRegisters(
                _dataEntityGetter());
        }
	}
}
