/*
 * Holds a deduction payroll category as a mapped entity with change-notifying scalar columns, two
 * lazy-loaded navigation objects, two notifying collections of employee deduction lines, and a set
 * of exemptions. The calculation-basis and limit category references each exist twice: as id/type
 * columns and as value objects exposed through the ISAPIDeductionPayrollCategory interface.
 * OnLoaded copies the columns into the value objects. Callers then edit the value objects.
 * PrepareForInsert and PrepareForUpdate write them back into the columns before the base and
 * exemption preparation run. A lazily created exemptions delegate adds its own rows to the attach,
 * delete and update lists.
 */
using System;
using System.Linq;
using System.Data.SqlTypes;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using Microsoft.EntityFrameworkCore.Infrastructure;


using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;

using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.Enums.Payroll;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// The navigation fields are NonSerialized, so a serialized copy carries only the id and type
	/// columns and gets null navigation objects on deserialization.
	/// </summary>
	[Serializable]
	public class DeductionPayrollCategory : PayrollCategory, ISAPIDeductionPayrollCategory, ILoadable
	{
		/// <summary>
		/// Backing fields hold enum values as plain ints. The explicit IDeductionPayrollCategory
		/// members cast them to and from their enum types without any range check.
		/// </summary>
		private int _CalculationBasis;

		private decimal _CalculationBasisPercentage;

		private decimal _CalculationBasisAmount;

		private int _CalculationBasisPeriod;

		private int _LimitType;

		private decimal _LimitPercentage;

		private decimal _LimitAmount;

		private int _LimitBasisPeriod;

		private int _CalculationBasisPayrollCategoryId;

		private int _CalculationBasisPayrollCategoryType;

		private int _LimitPayrollCategoryId;

		private int _LimitPayrollCategoryType;

		[NonSerialized]
		private PayrollCategoryBase _CalculationBasisPayrollCategory;

		[NonSerialized]
		private PayrollCategoryBase _LimitPayrollCategory;

		/// <summary>
		/// Both collections are replaced in the constructor by NotifyingHashSet instances, so they
		/// are non-null from construction unless a setter later assigns null.
		/// </summary>
		private ICollection<EmployeePayrollDetailsDeductionLine> _EmployeePayrollDetailsDeductionLine;

		private ICollection<EmployeePayrollDetailsUserDefinedDeductionLine> _EmployeePayrollDetailsUserDefinedDeductionLine;

		/// <summary>
		/// OnLoaded dereferences both value objects without a null check, so they must exist from
		/// construction onwards.
		/// </summary>
		private void OnCreated()
		{
			PropertyChanged += OnPropertyChangedEvent;

			_calculationBasisPayrollCategoryVO = new DeductionCalculationBasisPayrollCategoryRefVO();

			_limitPayrollCategoryVO = new DeductionLimitPayrollCategoryRefVO();
		}

		/// <summary>
		/// The collections are wired to the attach/detach callbacks, so adding or removing a line
		/// updates that line's back-reference. _Type = 3 matches DeductionPayrollCategory_TypeId.
		/// OnCreated runs last, after the fields it relies on are set.
		/// </summary>
		public DeductionPayrollCategory()
		{
			_CalculationBasisPayrollCategory = null;
			_LimitPayrollCategory = null;
			_EmployeePayrollDetailsDeductionLine = new NotifyingHashSet<EmployeePayrollDetailsDeductionLine>(this, attach_EmployeePayrollDetailsDeductionLine, detach_EmployeePayrollDetailsDeductionLine);
			_EmployeePayrollDetailsUserDefinedDeductionLine = new NotifyingHashSet<EmployeePayrollDetailsUserDefinedDeductionLine>(this, attach_EmployeePayrollDetailsUserDefinedDeductionLine, detach_EmployeePayrollDetailsUserDefinedDeductionLine);
			_Type = 3;
			OnCreated();
		}
		
		/// <summary>
		/// Runs the default constructor first, then stores the loader and invoker that the
		/// navigation and collection getters call on every read.
		/// </summary>
		public DeductionPayrollCategory(ILazyLoader lazyLoader, ILoadInvoker loadInvoker):this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}

		/// <summary>
		/// Every scalar setter acts only when the value differs. It raises SendPropertyChanging
		/// before the write, SendPropertyChanged after it, and then ForceDetectChanges. Assigning
		/// an equal value raises no events at all.
		/// </summary>
		[Mapped]
		[Column("CalculationBasis")]
		public int CalculationBasis
		{
			get
			{
				return _CalculationBasis;
			}
			set
			{
				if (_CalculationBasis != value)
				{
					SendPropertyChanging();
					_CalculationBasis = value;
					SendPropertyChanged("CalculationBasis");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("CalculationBasisPercentage")]
		public decimal CalculationBasisPercentage
		{
			get
			{
				return _CalculationBasisPercentage;
			}
			set
			{
				if (_CalculationBasisPercentage != value)
				{
					// The conversion result is discarded; only the check matters. Precision 19
					// with scale 6 leaves 13 integer digits, so a value such as 12345678901234m
					// throws. It is then rethrown as HuxleyDataException N_13_00012, leaving the
					// field unchanged and no events raised.
					try
					{
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception inner)
					{
						throw new HuxleyDataException(ExceptionCodes.N_13_00012, inner);
					}
					SendPropertyChanging();
					_CalculationBasisPercentage = value;
					SendPropertyChanged("CalculationBasisPercentage");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("CalculationBasisAmount")]
		public decimal CalculationBasisAmount
		{
			get
			{
				return _CalculationBasisAmount;
			}
			set
			{
				if (_CalculationBasisAmount != value)
				{
					try
					{
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception inner)
					{
						throw new HuxleyDataException(ExceptionCodes.N_13_00012, inner);
					}
					SendPropertyChanging();
					_CalculationBasisAmount = value;
					SendPropertyChanged("CalculationBasisAmount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("CalculationBasisPeriod")]
		public int CalculationBasisPeriod
		{
			get
			{
				return _CalculationBasisPeriod;
			}
			set
			{
				if (_CalculationBasisPeriod != value)
				{
					SendPropertyChanging();
					_CalculationBasisPeriod = value;
					SendPropertyChanged("CalculationBasisPeriod");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("LimitType")]
		public int LimitType
		{
			get
			{
				return _LimitType;
			}
			set
			{
				if (_LimitType != value)
				{
					SendPropertyChanging();
					_LimitType = value;
					SendPropertyChanged("LimitType");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("LimitPercentage")]
		public decimal LimitPercentage
		{
			get
			{
				return _LimitPercentage;
			}
			set
			{
				if (_LimitPercentage != value)
				{
					try
					{
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception inner)
					{
						throw new HuxleyDataException(ExceptionCodes.N_13_00012, inner);
					}
					SendPropertyChanging();
					_LimitPercentage = value;
					SendPropertyChanged("LimitPercentage");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("LimitAmount")]
		public decimal LimitAmount
		{
			get
			{
				return _LimitAmount;
			}
			set
			{
				if (_LimitAmount != value)
				{
					try
					{
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception inner)
					{
						throw new HuxleyDataException(ExceptionCodes.N_13_00012, inner);
					}
					SendPropertyChanging();
					_LimitAmount = value;
					SendPropertyChanged("LimitAmount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("LimitBasisPeriod")]
		public int LimitBasisPeriod
		{
			get
			{
				return _LimitBasisPeriod;
			}
			set
			{
				if (_LimitBasisPeriod != value)
				{
					SendPropertyChanging();
					_LimitBasisPeriod = value;
					SendPropertyChanged("LimitBasisPeriod");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Setting the id here does not touch the navigation object, so the id and the loaded
		/// object can disagree until one is reassigned.
		/// </summary>
		[Mapped]
		[Column("CalculationBasisPayrollCategoryId")]
		public int CalculationBasisPayrollCategoryId
		{
			get
			{
				return _CalculationBasisPayrollCategoryId;
			}
			set
			{
				if (_CalculationBasisPayrollCategoryId != value)
				{
					SendPropertyChanging();
					_CalculationBasisPayrollCategoryId = value;
					SendPropertyChanged("CalculationBasisPayrollCategoryId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("CalculationBasisPayrollCategoryType")]
		public int CalculationBasisPayrollCategoryType
		{
			get
			{
				return _CalculationBasisPayrollCategoryType;
			}
			set
			{
				if (_CalculationBasisPayrollCategoryType != value)
				{
					SendPropertyChanging();
					_CalculationBasisPayrollCategoryType = value;
					SendPropertyChanged("CalculationBasisPayrollCategoryType");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("LimitPayrollCategoryId")]
		public int LimitPayrollCategoryId
		{
			get
			{
				return _LimitPayrollCategoryId;
			}
			set
			{
				if (_LimitPayrollCategoryId != value)
				{
					SendPropertyChanging();
					_LimitPayrollCategoryId = value;
					SendPropertyChanged("LimitPayrollCategoryId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("LimitPayrollCategoryType")]
		public int LimitPayrollCategoryType
		{
			get
			{
				return _LimitPayrollCategoryType;
			}
			set
			{
				if (_LimitPayrollCategoryType != value)
				{
					SendPropertyChanging();
					_LimitPayrollCategoryType = value;
					SendPropertyChanged("LimitPayrollCategoryType");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// The getter asks the lazy loader to fill the field, then passes it to the load invoker
		/// before returning it. The setter derives the id from the new object's RealId, or 0 for
		/// null. It writes the id field directly, so no change event is raised for the id property
		/// itself.
		/// </summary>
		[Mapped]
		private PayrollCategoryBase CalculationBasisPayrollCategory
		{
			get
			{
				this._LazyLoader?.Load(this, "CalculationBasisPayrollCategory");
				this._LoadInvoker?.Invoke(this._CalculationBasisPayrollCategory);
				return _CalculationBasisPayrollCategory;
			}
			set
			{
				if (this._CalculationBasisPayrollCategory != value)
				{
					SendPropertyChanging();
					_CalculationBasisPayrollCategory = value;
					SendPropertyChanged("CalculationBasisPayrollCategory");
					if (value != null)
					{
						_CalculationBasisPayrollCategoryId = (value as IEntityServices).RealId;
					}
					else
					{
						_CalculationBasisPayrollCategoryId = 0;
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		private PayrollCategoryBase LimitPayrollCategory
		{
			get
			{
				this._LazyLoader?.Load(this, "LimitPayrollCategory");
				this._LoadInvoker?.Invoke(this._LimitPayrollCategory);
				return _LimitPayrollCategory;
			}
			set
			{
				if (this._LimitPayrollCategory != value)
				{
					SendPropertyChanging();
					_LimitPayrollCategory = value;
					SendPropertyChanged("LimitPayrollCategory");
					if (value != null)
					{
						_LimitPayrollCategoryId = (value as IEntityServices).RealId;
					}
					else
					{
						_LimitPayrollCategoryId = 0;
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// The setter replaces the collection wholesale. Only a NotifyingHashSet gets this entity
		/// injected; any other ICollection is stored as is, without attach/detach callbacks.
		/// </summary>
		[Mapped]
		public ICollection<EmployeePayrollDetailsDeductionLine> EmployeePayrollDetailsDeductionLine
		{
			get
			{
				this._LazyLoader?.Load(this, "EmployeePayrollDetailsDeductionLine");
				this._LoadInvoker?.Invoke(this._EmployeePayrollDetailsDeductionLine);
				return _EmployeePayrollDetailsDeductionLine;
			}
			set
			{
				this._EmployeePayrollDetailsDeductionLine = value;
				(value as NotifyingHashSet<EmployeePayrollDetailsDeductionLine>)?.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		[Mapped]
		public ICollection<EmployeePayrollDetailsUserDefinedDeductionLine> EmployeePayrollDetailsUserDefinedDeductionLine
		{
			get
			{
				this._LazyLoader?.Load(this, "EmployeePayrollDetailsUserDefinedDeductionLine");
				this._LoadInvoker?.Invoke(this._EmployeePayrollDetailsUserDefinedDeductionLine);
				return _EmployeePayrollDetailsUserDefinedDeductionLine;
			}
			set
			{
				this._EmployeePayrollDetailsUserDefinedDeductionLine = value;
				(value as NotifyingHashSet<EmployeePayrollDetailsUserDefinedDeductionLine>)?.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		/// <summary>
		/// The callbacks raise SendPropertyChanging on this entity before changing the line's
		/// back-reference, so the owner is reported as changing too.
		/// </summary>
		private void attach_EmployeePayrollDetailsDeductionLine(EmployeePayrollDetailsDeductionLine entity)
		{
			this.SendPropertyChanging();
			entity.DeductionPayrollCategory = this;
		}

		private void detach_EmployeePayrollDetailsDeductionLine(EmployeePayrollDetailsDeductionLine entity)
		{
			this.SendPropertyChanging();
			entity.DeductionPayrollCategory = null;
		}

		private void attach_EmployeePayrollDetailsUserDefinedDeductionLine(EmployeePayrollDetailsUserDefinedDeductionLine entity)
		{
			this.SendPropertyChanging();
			entity.DeductionPayrollCategory = this;
		}

		private void detach_EmployeePayrollDetailsUserDefinedDeductionLine(EmployeePayrollDetailsUserDefinedDeductionLine entity)
		{
			this.SendPropertyChanging();
			entity.DeductionPayrollCategory = null;
		}

		/// <summary>
		/// Stays null until ExemptionsDelegate is first read, or until Copy clones one from another
		/// instance.
		/// </summary>
		private IPayrollExemptions<IDeductionExemptPayrollCategoryRef, DeductionExemptPayrollCategoryType> exemptionsDelegate;

		private IDeductionCalculationBasisPayrollCategoryRef _calculationBasisPayrollCategoryVO;
		private IDeductionLimitPayrollCategoryRef _limitPayrollCategoryVO;
		/// <summary>
		/// Creates the PayrollExemptions instance on first access, bound to this category. Every
		/// persistence override therefore creates it if absent.
		/// </summary>
		private IPayrollExemptions<IDeductionExemptPayrollCategoryRef, DeductionExemptPayrollCategoryType> ExemptionsDelegate
		{
			get
			{
				if (this.exemptionsDelegate == null)
				{
					this.exemptionsDelegate = new PayrollExemptions<DeductionExemptPayrollCategoryRefVO, IDeductionExemptPayrollCategoryRef, DeductionExemptPayrollCategoryType>(this);
				}

				return this.exemptionsDelegate;
			}
		}

		/// <summary>
		/// Matches the _Type value assigned in the constructor.
		/// </summary>
		[System.NonSerialized]
		public static int DeductionPayrollCategory_TypeId = 3;

		/// <summary>
		/// Runs the default constructor first, so collections and empty value objects exist before
		/// Copy overwrites state.
		/// </summary>
		protected DeductionPayrollCategory(DeductionPayrollCategory source) : this()
		{
			this.Copy(source);
		}

		public IList<IDeductionExemptPayrollCategoryRef> ExemptTaxpayrollCategories
		{
			get
			{
				return this.ExemptionsDelegate.Exemptions;
			}
		}

		/// <summary>
		/// Base state is copied first. The value objects are cast to their concrete VO classes
		/// before cloning, so a value object set through the interface must be of those classes. A
		/// null value object on the source leaves this instance's fresh empty one in place. A
		/// cloned exemptions delegate is reparented to this instance, so it no longer refers to the
		/// source.
		/// </summary>
		protected void Copy(DeductionPayrollCategory other)
		{
			base.Copy(other);

			this._originalCalculationBasis = other._originalCalculationBasis;

			if (other._calculationBasisPayrollCategoryVO != null)
			{
				this._calculationBasisPayrollCategoryVO = ((DeductionCalculationBasisPayrollCategoryRefVO)other._calculationBasisPayrollCategoryVO).Clone();
			}

			if (other._limitPayrollCategoryVO != null)
			{
				this._limitPayrollCategoryVO = ((DeductionLimitPayrollCategoryRefVO)other._limitPayrollCategoryVO).Clone();
			}

			if (other.exemptionsDelegate != null)
			{
				this.exemptionsDelegate = other.exemptionsDelegate.Clone();
				this.exemptionsDelegate.SetParentPayrollCategory(this);
			}
		}

		/// <summary>
		/// Moves the stored id/type columns into the value objects by plain casts, for example a
		/// stored type 2 becomes enum value 2. It also snapshots the calculation basis into
		/// OriginalCalculationBasis.
		/// </summary>
		public void OnLoaded()
		{
			this._calculationBasisPayrollCategoryVO.PayrollCategoryId = this.CalculationBasisPayrollCategoryId;
			this._calculationBasisPayrollCategoryVO.PayrollCategoryTypeEnum = (DeductionCalculationBasisPayrollCategoryType)this.CalculationBasisPayrollCategoryType;
			this._limitPayrollCategoryVO.PayrollCategoryId = this.LimitPayrollCategoryId;
			this._limitPayrollCategoryVO.PayrollCategoryTypeEnum = (DeductionLimitPayrollCategoryType)this.LimitPayrollCategoryType;
			this.OriginalCalculationBasis = (DeductionCalculationBasis)this.CalculationBasis;
		}

		private DeductionCalculationBasis _originalCalculationBasis;
		/// <summary>
		/// Set only by OnLoaded and Copy. An instance that was never loaded or copied keeps the
		/// enum's default value.
		/// </summary>
		public DeductionCalculationBasis OriginalCalculationBasis
		{
			get
			{
				return this._originalCalculationBasis;
			}

			private set
			{
				this._originalCalculationBasis = value;
			}
		}

		/// <summary>
		/// Goes through the public setters, so events and change detection fire only for columns
		/// whose values differ. A null value object is skipped, leaving its columns as they were.
		/// The navigation objects are not updated here.
		/// </summary>
		private void CopyCategoryRefVOToDataEntity()
		{
			if (_calculationBasisPayrollCategoryVO != null)
			{
				this.CalculationBasisPayrollCategoryType = (int)this._calculationBasisPayrollCategoryVO.PayrollCategoryTypeEnum;
				this.CalculationBasisPayrollCategoryId = this._calculationBasisPayrollCategoryVO.PayrollCategoryId;
			}

			if (_limitPayrollCategoryVO != null)
			{
				this.LimitPayrollCategoryType = (int)this._limitPayrollCategoryVO.PayrollCategoryTypeEnum;
				this.LimitPayrollCategoryId = this._limitPayrollCategoryVO.PayrollCategoryId;
			}
		}

		public override PayrollCategoryType GetPayrollCategoryType()
		{
			return PayrollCategoryType.Deduction;
		}

		/// <summary>
		/// Reads the value objects rather than the columns, so unsaved edits count. Each
		/// deduction-specific type is mapped to a general category type and paired with the id. A
		/// match then uses the set's equality for BasicPayrollCategoryRefVO. For example, a
		/// PayrollCategory basis pointing at id 42 returns true if the set holds the mapped type
		/// with id 42. If neither the basis nor the limit is PayrollCategory, the result is false.
		/// </summary>
		public override bool DependsOn(HashSet<IBasicPayrollCategoryRef> payrollCategoryRefs)
		{
			var me = this as ISAPIDeductionPayrollCategory;

			if(me.CalculationBasis == DeductionCalculationBasis.PayrollCategory)
			{
				var calculationBasisCategorty = new BasicPayrollCategoryRefVO(PayrollCategoryMappings.DeductionCalculationPayrollCategoryMap[me.CalculationBasisPayrollCategory.PayrollCategoryTypeEnum], me.CalculationBasisPayrollCategory.PayrollCategoryId);

				if (payrollCategoryRefs.Contains(calculationBasisCategorty))
				{
					return true;
				}
			}

			if (me.LimitType == PayrollCategoryLimit.PayrollCategory)
			{
				var limitCategorty = new BasicPayrollCategoryRefVO(PayrollCategoryMappings.DeductionLimitPayrollCategoryMap[me.LimitPayrollCategory.PayrollCategoryTypeEnum], me.LimitPayrollCategory.PayrollCategoryId);

				if(payrollCategoryRefs.Contains(limitCategorty))
				{
					return true;
				}
			}

			return false;
		}

		#region ISAPIDeductionPayrollCategory Members

		/// <summary>
		/// Returns a new instance built through the copy constructor, with cloned value objects and
		/// exemptions.
		/// </summary>
		public ISAPIDeductionPayrollCategory Clone()
		{
			return new DeductionPayrollCategory(this);
		}

		/// <summary>
		/// The explicit interface members expose the int columns as enums. Writing through them
		/// goes through the public setters, so the usual events fire.
		/// </summary>
		DeductionCalculationBasis IDeductionPayrollCategory.CalculationBasis
		{
			get
			{
				return (DeductionCalculationBasis)this.CalculationBasis;
			}
			set
			{
				this.CalculationBasis = (int)value;
			}
		}

		DeductionCalculationBasisPeriod IDeductionPayrollCategory.CalculationBasisPeriod
		{
			get
			{
				return (DeductionCalculationBasisPeriod)this.CalculationBasisPeriod;
			}
			set
			{
				this.CalculationBasisPeriod = (int)value;
			}
		}

		PayrollCategoryLimit IDeductionPayrollCategory.LimitType
		{
			get
			{
				return (PayrollCategoryLimit)this.LimitType;
			}
			set
			{
				this.LimitType = (int)value;
			}
		}

		PayrollLimitBasisPeriod IDeductionPayrollCategory.LimitBasisPeriod
		{
			get
			{
				return (PayrollLimitBasisPeriod)this.LimitBasisPeriod;
			}
			set
			{
				this.LimitBasisPeriod = (int)value;
			}
		}

		/// <summary>
		/// Returns the value object, not the lazy-loaded navigation object. Replacing it changes
		/// the columns only when the next PrepareForInsert or PrepareForUpdate copies it across.
		/// </summary>
		IDeductionCalculationBasisPayrollCategoryRef IDeductionPayrollCategory.CalculationBasisPayrollCategory
		{
			get
			{
				return this._calculationBasisPayrollCategoryVO;
			}
			set
			{
				this._calculationBasisPayrollCategoryVO = value;
			}
		}

		IDeductionLimitPayrollCategoryRef IDeductionPayrollCategory.LimitPayrollCategory
		{
			get
			{
				return this._limitPayrollCategoryVO;
			}
			set
			{
				this._limitPayrollCategoryVO = value;
			}
		}

		#endregion

		/// <summary>
		/// The value objects must be copied into the columns before base preparation so the base
		/// sees the final ids and types. Exemption preparation runs after the base.
		/// </summary>
		public override void PrepareForInsert()
		{
			this.CopyCategoryRefVOToDataEntity();

			base.PrepareForInsert();
			this.ExemptionsDelegate.PrepareForInsert();
		}

		/// <summary>
		/// Appends the exemption rows after the base entities; reading ExemptionsDelegate creates
		/// it if it does not exist yet.
		/// </summary>
		public override IEnumerable<IPersistable> GetListForAttach()
		{
			return base.GetListForAttach().Concat(this.ExemptionsDelegate.GetListForAttach());
		}

		/// <summary>
		/// Merges the exemptions' delete changes into the base change list.
		/// </summary>
		public override IChangeList<IPersistable> GetChangeListForDelete()
		{
			return base.GetChangeListForDelete().MergeWith(this.ExemptionsDelegate.GetChangeListForDelete());
		}

		/// <summary>
		/// Same order as insert: value objects into columns, then the base update, then the
		/// exemptions.
		/// </summary>
		public override void PrepareForUpdate()
		{
			this.CopyCategoryRefVOToDataEntity();

			base.PrepareForUpdate();
			this.ExemptionsDelegate.PrepareForUpdate();
		}

		/// <summary>
		/// Merges the exemptions' update changes into the base change list, matching the pattern
		/// used for deletes.
		/// </summary>
		public override IChangeList<IPersistable> GetChangeListForUpdate()
		{
			return base.GetChangeListForUpdate().MergeWith(this.ExemptionsDelegate.GetChangeListForUpdate());
		}
	}
}
