/*
 * Holds an expense payroll category as a persisted entity whose mapped column properties raise
 * change notifications and force change detection when their value actually changes. Decimal
 * setters first check that the value fits a precision of 19 and a scale of 6. Navigation
 * properties load through an optional lazy loader and load invoker, and keep their foreign key ids
 * in step. The interface view stores its calculation-basis and limit references in value objects:
 * OnLoaded copies the persisted id and type columns into them, and PrepareForInsert and
 * PrepareForUpdate copy them back. Exemptions are handled by a lazily created delegate that also
 * adds its entities to the attach, update and delete change lists.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities {
	using System;
	using System.ComponentModel;
	using System.Collections.Generic;
	using System.ComponentModel.DataAnnotations.Schema;
	using System.Data.SqlTypes;
	using System.Linq;
	using System.Runtime.CompilerServices;

	using Microsoft.EntityFrameworkCore.Infrastructure;

	using VALNEVIK.Huxley.API;
	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.API.Entities.PayrollAU;
	using VALNEVIK.Huxley.API.Enums;
	using VALNEVIK.Huxley.API.Enums.Payroll;
	using VALNEVIK.Huxley.API.ValueObjects;
	using VALNEVIK.Huxley.BusinessLayer.API.Core;
	using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
	using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
	using VALNEVIK.Huxley.Utilities.Collections;
	using VALNEVIK.Huxley.Utilities.Context;

	/// <summary>
	/// Serializable entity, but fields marked NonSerialized (the navigation references) are not
	/// carried over, so a deserialized instance keeps only their id fields.
	/// </summary>
	[Serializable()]
	public class ExpensePayrollCategory : PayrollCategory,
		ISAPIExpensePayrollCategory {
		/// <summary>
		/// Type code 5, the same value the parameterless constructor writes into _Type.
		/// </summary>
		[NonSerialized]
		public new static int ExpensePayrollCategory_TypeId = 5;

		private bool _PrintOnPayAdvice;
		/// <summary>
		/// Raw integer backing fields; the explicit interface properties below cast them to and
		/// from enums without checking the range.
		/// </summary>
		private int _CalculationBasis;
		private decimal _CalculationBasisPercentage;
		private decimal _CalculationBasisAmount;
		private int _CalculationBasisPeriod;
		private int _LimitType;
		private decimal _LimitPercentage;
		private decimal _LimitAmount;
		private int _LimitBasisPeriod;
		/// <summary>
		/// Kept in step by the CalculationBasisPayrollCategory setter, which writes RealId here or
		/// 0 when given null.
		/// </summary>
		private int _CalculationBasisPayrollCategoryId;
		/// <summary>
		/// Not touched by the navigation setters; only CopyCategoryRefVOToDataEntity and the public
		/// setter change it.
		/// </summary>
		private int _CalculationBasisPayrollCategoryType;
		private int _LimitPayrollCategoryId;
		private int _LimitPayrollCategoryType;
		private decimal _Threshold;
		/// <summary>
		/// Nullable, unlike the other ids, so clearing ExpenseAccount stores null rather than 0.
		/// </summary>
		private int? _ExpenseAccountId;
		[NonSerialized]
		private Account _ExpenseAccount;
		[NonSerialized]
		private PayrollCategoryBase _CalculationBasisPayrollCategory;
		[NonSerialized]
		private PayrollCategoryBase _LimitPayrollCategory;
		/// <summary>
		/// Created as a NotifyingHashSet in the constructor, so adding or removing lines runs the
		/// attach and detach callbacks.
		/// </summary>
		private ICollection<EmployeePayrollDetailsExpensesLine> _EmployeePayrollDetailsExpensesLine;
		/// <summary>
		/// Left null until ExemptionsDelegate or Copy creates it.
		/// </summary>
		private IPayrollExemptions<IExpenseExemptPayrollCategoryRef, ExpenseExemptPayrollCategoryType>
			exemptionsDelegate;

		/// <summary>
		/// These two references back the interface properties. They can differ from the id and type
		/// columns until OnLoaded or CopyCategoryRefVOToDataEntity synchronises the two.
		/// </summary>
		private IExpenseCalculationBasisPayrollCategoryRef _calculationBasisPayrollCategoryVO;
		private IExpenseLimitPayrollCategoryRef _limitPayrollCategoryVO;

		/// <summary>
		/// Gives a new instance empty reference value objects, so the interface getters do not
		/// return null before OnLoaded runs.
		/// </summary>
		private void OnCreated() {
			this.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChangedEvent);
			this._calculationBasisPayrollCategoryVO = new ExpenseCalculationBasisPayrollCategoryRefVO();
			this._limitPayrollCategoryVO = new ExpenseLimitPayrollCategoryRefVO();
		}

		/// <summary>
		/// Builds the default state that every other constructor relies on by chaining this().
		/// </summary>
		public ExpensePayrollCategory() {
			this._ExpenseAccount = default(Account);
			this._CalculationBasisPayrollCategory = null;
			this._LimitPayrollCategory = null;
			// The collection gets this entity as owner along with the attach and detach callbacks
			// that set the back reference on each line.
			this._EmployeePayrollDetailsExpensesLine = new NotifyingHashSet<EmployeePayrollDetailsExpensesLine>(this, this.attach_EmployeePayrollDetailsExpensesLine, this.detach_EmployeePayrollDetailsExpensesLine);
			this._Type = 5;
			// Runs last, after the fields are set up, so the handler is subscribed once per
			// instance.
			OnCreated();
		}

		/// <summary>
		/// Chains this() for the defaults, then stores the loaders that the navigation getters call
		/// before returning their field.
		/// </summary>
		public ExpensePayrollCategory(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this() {
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("PrintOnPayAdvice")]
		public bool PrintOnPayAdvice {
			get {
				return this._PrintOnPayAdvice;
			}		
			set {
				// Setting an equal value does nothing. Otherwise the changing event, the
				// assignment, the changed event and ForceDetectChanges run in that order. Every
				// mapped setter below follows this pattern.
				if (this._PrintOnPayAdvice != value) {
					this.SendPropertyChanging();
					this._PrintOnPayAdvice = value;
					this.SendPropertyChanged("PrintOnPayAdvice");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("CalculationBasis")]
		public int CalculationBasis {
			get {
				return this._CalculationBasis;
			}		
			set {
				if (this._CalculationBasis != value) {
					this.SendPropertyChanging();
					this._CalculationBasis = value;
					this.SendPropertyChanged("CalculationBasis");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("CalculationBasisPercentage")]
		public decimal CalculationBasisPercentage {
			get {
				return this._CalculationBasisPercentage;
			}		
			set {
				if (this._CalculationBasisPercentage != value) {
					// The converted value is discarded; the call is only a range check. Precision
					// 19 with scale 6 leaves 13 digits before the point, so a value like
					// 12345678901234m cannot fit.
					try {
						var c = SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					} catch (Exception ex) {
						// A conversion failure is rethrown as a data exception with the
						// precision/scale code, and the field and events are left unchanged.
						throw new HuxleyDataException(ExceptionCodes.PrecisionScaleMismatch, ex);
					}
					this.SendPropertyChanging();
					this._CalculationBasisPercentage = value;
					this.SendPropertyChanged("CalculationBasisPercentage");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("CalculationBasisAmount")]
		public decimal CalculationBasisAmount {
			get {
				return this._CalculationBasisAmount;
			}		
			set {
				if (this._CalculationBasisAmount != value) {
					try {
						// Same range check as CalculationBasisPercentage, before any change event
						// is raised.
						var c = SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					} catch (Exception ex) {
						throw new HuxleyDataException(ExceptionCodes.PrecisionScaleMismatch, ex);
					}
					this.SendPropertyChanging();
					this._CalculationBasisAmount = value;
					this.SendPropertyChanged("CalculationBasisAmount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("CalculationBasisPeriod")]
		public int CalculationBasisPeriod {
			get {
				return this._CalculationBasisPeriod;
			}		
			set {
				if (this._CalculationBasisPeriod != value) {
					this.SendPropertyChanging();
					this._CalculationBasisPeriod = value;
					this.SendPropertyChanged("CalculationBasisPeriod");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("LimitType")]
		public int LimitType {
			get {
				return this._LimitType;
			}		
			set {
				if (this._LimitType != value) {
					this.SendPropertyChanging();
					this._LimitType = value;
					this.SendPropertyChanged("LimitType");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("LimitPercentage")]
		public decimal LimitPercentage {
			get {
				return this._LimitPercentage;
			}		
			set {
				if (this._LimitPercentage != value) {
					try {
						// Same precision 19, scale 6 check as the other decimal columns.
						var c = SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					} catch (Exception ex) {
						throw new HuxleyDataException(ExceptionCodes.PrecisionScaleMismatch, ex);
					}
					this.SendPropertyChanging();
					this._LimitPercentage = value;
					this.SendPropertyChanged("LimitPercentage");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("LimitAmount")]
		public decimal LimitAmount {
			get {
				return this._LimitAmount;
			}		
			set {
				if (this._LimitAmount != value) {
					try {
						// Same range check; a failure leaves LimitAmount unchanged.
						var c = SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					} catch (Exception ex) {
						throw new HuxleyDataException(ExceptionCodes.PrecisionScaleMismatch, ex);
					}
					this.SendPropertyChanging();
					this._LimitAmount = value;
					this.SendPropertyChanged("LimitAmount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("LimitBasisPeriod")]
		public int LimitBasisPeriod {
			get {
				return this._LimitBasisPeriod;
			}		
			set {
				if (this._LimitBasisPeriod != value) {
					this.SendPropertyChanging();
					this._LimitBasisPeriod = value;
					this.SendPropertyChanged("LimitBasisPeriod");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("CalculationBasisPayrollCategoryId")]
		public int CalculationBasisPayrollCategoryId {
			get {
				return this._CalculationBasisPayrollCategoryId;
			}		
			set {
				if (this._CalculationBasisPayrollCategoryId != value) {
					this.SendPropertyChanging();
					this._CalculationBasisPayrollCategoryId = value;
					this.SendPropertyChanged("CalculationBasisPayrollCategoryId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("CalculationBasisPayrollCategoryType")]
		public int CalculationBasisPayrollCategoryType {
			get {
				return this._CalculationBasisPayrollCategoryType;
			}		
			set {
				if (this._CalculationBasisPayrollCategoryType != value) {
					this.SendPropertyChanging();
					this._CalculationBasisPayrollCategoryType = value;
					this.SendPropertyChanged("CalculationBasisPayrollCategoryType");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("LimitPayrollCategoryId")]
		public int LimitPayrollCategoryId {
			get {
				return this._LimitPayrollCategoryId;
			}		
			set {
				if (this._LimitPayrollCategoryId != value) {
					this.SendPropertyChanging();
					this._LimitPayrollCategoryId = value;
					this.SendPropertyChanged("LimitPayrollCategoryId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("LimitPayrollCategoryType")]
		public int LimitPayrollCategoryType {
			get {
				return this._LimitPayrollCategoryType;
			}		
			set {
				if (this._LimitPayrollCategoryType != value) {
					this.SendPropertyChanging();
					this._LimitPayrollCategoryType = value;
					this.SendPropertyChanged("LimitPayrollCategoryType");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("Threshold")]
		public decimal Threshold {
			get {
				return this._Threshold;
			}		
			set {
				if (this._Threshold != value) {
					try {
						// Same range check as the other decimal columns.
						var c = SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					} catch (Exception ex) {
						throw new HuxleyDataException(ExceptionCodes.PrecisionScaleMismatch, ex);
					}
					this.SendPropertyChanging();
					this._Threshold = value;
					this.SendPropertyChanged("Threshold");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("ExpenseAccountId")]
		public int? ExpenseAccountId {
			get {
				return this._ExpenseAccountId;
			}		
			set {
				if (this._ExpenseAccountId != value) {
					this.SendPropertyChanging();
					this._ExpenseAccountId = value;
					this.SendPropertyChanged("ExpenseAccountId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		private Account ExpenseAccount {
			get {
				// The lazy loader, if present, loads the account first, and the load invoker then
				// receives the current field value, which may still be null.
				if (this._LazyLoader != null) {
					this._LazyLoader.Load(this, "ExpenseAccount");
				}
				if (this._LoadInvoker != null) {
					this._LoadInvoker.Invoke((object)_ExpenseAccount);
				}
				return this._ExpenseAccount;
			}		
			set {
				// Compares by reference, so assigning a different but equal account still counts
				// as a change.
				if (!object.ReferenceEquals(this._ExpenseAccount, value)) {
					this.SendPropertyChanging();
					this._ExpenseAccount = value;
					this.SendPropertyChanged("ExpenseAccount");
					if (value != null) {
						// Keeps the foreign key column in step with the navigation, using the
						// related entity's RealId.
						this._ExpenseAccountId = ((IEntityServices)value).RealId;
					} else {
						this._ExpenseAccountId = default(int?);
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		private PayrollCategoryBase CalculationBasisPayrollCategory {
			get {
				if (this._LazyLoader != null) {
					this._LazyLoader.Load(this, "CalculationBasisPayrollCategory");
				}
				if (this._LoadInvoker != null) {
					this._LoadInvoker.Invoke((object)_CalculationBasisPayrollCategory);
				}
				return this._CalculationBasisPayrollCategory;
			}		
			set {
				if (!object.ReferenceEquals(this._CalculationBasisPayrollCategory, value)) {
					this.SendPropertyChanging();
					this._CalculationBasisPayrollCategory = value;
					this.SendPropertyChanged("CalculationBasisPayrollCategory");
					if (value != null) {
						this._CalculationBasisPayrollCategoryId = ((IEntityServices)value).RealId;
					} else {
						// The id column is not nullable, so clearing the navigation stores 0.
						this._CalculationBasisPayrollCategoryId = default(int);
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		private PayrollCategoryBase LimitPayrollCategory {
			get {
				if (this._LazyLoader != null) {
					this._LazyLoader.Load(this, "LimitPayrollCategory");
				}
				if (this._LoadInvoker != null) {
					this._LoadInvoker.Invoke((object)_LimitPayrollCategory);
				}
				return this._LimitPayrollCategory;
			}		
			set {
				if (!object.ReferenceEquals(this._LimitPayrollCategory, value)) {
					this.SendPropertyChanging();
					this._LimitPayrollCategory = value;
					this.SendPropertyChanged("LimitPayrollCategory");
					if (value != null) {
						this._LimitPayrollCategoryId = ((IEntityServices)value).RealId;
					} else {
						this._LimitPayrollCategoryId = default(int);
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		public ICollection<EmployeePayrollDetailsExpensesLine> EmployeePayrollDetailsExpensesLine {
			get {
				if (this._LazyLoader != null) {
					this._LazyLoader.Load(this, "EmployeePayrollDetailsExpensesLine");
				}
				if (this._LoadInvoker != null) {
					this._LoadInvoker.Invoke<EmployeePayrollDetailsExpensesLine>(this._EmployeePayrollDetailsExpensesLine);
				}
				return this._EmployeePayrollDetailsExpensesLine;
			}		
			set {
				// Replaces the whole collection. Only a NotifyingHashSet gets entity services
				// injected; any other collection type is stored as is.
				this._EmployeePayrollDetailsExpensesLine = value;
				if (value is NotifyingHashSet<EmployeePayrollDetailsExpensesLine>) {
					((NotifyingHashSet<EmployeePayrollDetailsExpensesLine>)value).InjectEntityServices(this);
				}
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		/// <summary>
		/// Called by the notifying set when a line is added; points the line back at this category.
		/// </summary>
		private void attach_EmployeePayrollDetailsExpensesLine(EmployeePayrollDetailsExpensesLine entity) {
			SendPropertyChanging();
			entity.ExpensesPayrollCategory = this;
		}

		/// <summary>
		/// Called when a line is removed; clears the line's back reference.
		/// </summary>
		private void detach_EmployeePayrollDetailsExpensesLine(EmployeePayrollDetailsExpensesLine entity) {
			SendPropertyChanging();
			entity.ExpensesPayrollCategory = null;
		}

		/// <summary>
		/// Deep copy constructor. Make sure both parent and derived have copy constructors
		/// </summary>
		protected ExpensePayrollCategory(ExpensePayrollCategory source) : this() {
			// Runs after this(), so the value objects created by OnCreated are replaced by clones
			// of the source's value objects wherever the source has them.
			Copy(source);
		}

		#region Clonable
		/// <summary>
		/// Make sure both the parent and the child class copy methods are called
		/// </summary>
		/// <param name="other"></param>
		protected void Copy(ExpensePayrollCategory other) {
			// Base state is copied first, then the fields this class adds.
			base.Copy(other);
			// If the source reference is null, the copy keeps the empty value object made by its
			// own constructor.
			if (other._calculationBasisPayrollCategoryVO != null) {
				this._calculationBasisPayrollCategoryVO = ((ExpenseCalculationBasisPayrollCategoryRefVO)other._calculationBasisPayrollCategoryVO).Clone();
			}
			if (other._limitPayrollCategoryVO != null) {
				this._limitPayrollCategoryVO = ((ExpenseLimitPayrollCategoryRefVO)other._limitPayrollCategoryVO).Clone();
			}
			if (other.exemptionsDelegate != null) {
				// The exemptions are cloned and then re-parented to the copy; without that step
				// the cloned exemptions would still point at the source category.
				exemptionsDelegate = ((ICloneable<IPayrollExemptions<IExpenseExemptPayrollCategoryRef, ExpenseExemptPayrollCategoryType>>)other.exemptionsDelegate).Clone();
				exemptionsDelegate.SetParentPayrollCategory(this);
			}
		}
		#endregion Clonable

		private IPayrollExemptions<IExpenseExemptPayrollCategoryRef, ExpenseExemptPayrollCategoryType> ExemptionsDelegate {
			get {
				// Created on first access with this category as parent, so insert, update, delete
				// and attach all share one instance.
				if (this.exemptionsDelegate == null) {
					this.exemptionsDelegate = new PayrollExemptions<ExpenseExemptPayrollCategoryRefVO, IExpenseExemptPayrollCategoryRef, ExpenseExemptPayrollCategoryType>(this);
				}
				return this.exemptionsDelegate;
			}
		}

		/// <summary>
		/// Must run after the columns are loaded; otherwise the interface references keep the empty
		/// defaults from OnCreated. The integer type codes are cast to enums without validation.
		/// </summary>
		public void OnLoaded() {
			_calculationBasisPayrollCategoryVO.PayrollCategoryId = this.CalculationBasisPayrollCategoryId;
			_calculationBasisPayrollCategoryVO.PayrollCategoryTypeEnum = (ExpenseCalculationBasisPayrollCategoryType)this.CalculationBasisPayrollCategoryType;
			_limitPayrollCategoryVO.PayrollCategoryId = this.LimitPayrollCategoryId;
			_limitPayrollCategoryVO.PayrollCategoryTypeEnum = (ExpenseLimitPayrollCategoryType)this.LimitPayrollCategoryType;
		}

		public override PayrollCategoryType GetPayrollCategoryType() {
			// Returns the enum member spelled Expence, as it is defined.
			return PayrollCategoryType.Expence;
		}

		/// <summary>
		/// Returns true as soon as the calculation basis or the limit category, mapped to a basic
		/// reference, is in the given set. Only the category chosen by CalculationBasis or
		/// LimitType is checked.
		/// </summary>
		public override bool DependsOn(HashSet<IBasicPayrollCategoryRef> payrollCategoryRefs) {
			// Goes through the interface so the enum views and the reference value objects are
			// read, not the raw column fields.
			var currentCategory = this as ISAPIExpensePayrollCategory;

			if (currentCategory.CalculationBasis == ExpenseCalculationBasis.CalculationCategory) {
				// The expense-specific type is translated through the mapping table, so that the
				// lookup compares basic references, which depends on the value object's equality.
				var basisCategory = new BasicPayrollCategoryRefVO(PayrollCategoryMappings.ExpenseCalculationPayrollCategoryMap[currentCategory.CalculationBasisPayrollCategory.PayrollCategoryTypeEnum], currentCategory.CalculationBasisPayrollCategory.PayrollCategoryId);
				if (payrollCategoryRefs.Contains(basisCategory)) {
					return true;
				}
			}

			if (currentCategory.LimitType == PayrollCategoryLimit.LimitCategory) {
				// Same lookup for the limit category, checked only when the limit type is
				// LimitCategory.
				var limitCategory = new BasicPayrollCategoryRefVO(PayrollCategoryMappings.ExpenseLimitPayrollCategoryMap[currentCategory.LimitPayrollCategory.PayrollCategoryTypeEnum], currentCategory.LimitPayrollCategory.PayrollCategoryId);
				if (payrollCategoryRefs.Contains(limitCategory)) {
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Enum views over the integer columns. The setters go through the public setters, so
		/// change notification and change detection still apply.
		/// </summary>
		ExpenseCalculationBasis IExpensePayrollCategory.CalculationBasis {
			get {
				return (ExpenseCalculationBasis)this.CalculationBasis;
			}
			set {
				this.CalculationBasis = (int)value;
			}
		}

		ExpenseCalculationBasisPeriod IExpensePayrollCategory.CalculationBasisPeriod {
			get {
				return (ExpenseCalculationBasisPeriod)this.CalculationBasisPeriod;
			}
			set {
				this.CalculationBasisPeriod = (int)value;
			}
		}

		PayrollCategoryLimit IExpensePayrollCategory.LimitType {
			get {
				return (PayrollCategoryLimit)this.LimitType;
			}
			set {
				this.LimitType = (int)value;
			}
		}

		PayrollLimitBasisPeriod IExpensePayrollCategory.LimitBasisPeriod {
			get {
				return (PayrollLimitBasisPeriod)this.LimitBasisPeriod;
			}
			set {
				this.LimitBasisPeriod = (int)value;
			}
		}

		/// <summary>
		/// Returns and replaces the value object directly. A null value is skipped by
		/// CopyCategoryRefVOToDataEntity, which leaves the columns as they were.
		/// </summary>
		IExpenseCalculationBasisPayrollCategoryRef IExpensePayrollCategory.CalculationBasisPayrollCategory {
			get {
				return this._calculationBasisPayrollCategoryVO;
			}
			set {
				this._calculationBasisPayrollCategoryVO = value;
			}
		}

		/// <summary>
		/// Same for the limit reference; the columns are not updated until insert or update
		/// preparation.
		/// </summary>
		IExpenseLimitPayrollCategoryRef IExpensePayrollCategory.LimitPayrollCategory {
			get {
				return this._limitPayrollCategoryVO;
			}
			set {
				this._limitPayrollCategoryVO = value;
			}
		}

		/// <summary>
		/// Reading this creates the exemptions delegate if it does not exist yet.
		/// </summary>
		public IList<IExpenseExemptPayrollCategoryRef> ExemptWagesPayrollCategories {
			get {
				return this.ExemptionsDelegate.Exemptions;
			}
		}

		#region ICloneable<ISAPIExpensePayrollCategory> Members
		/// <summary>
		/// Deep copy through the protected copy constructor, which clones the value objects and
		/// exemptions as well as the base state.
		/// </summary>
		public ISAPIExpensePayrollCategory Clone() {
			return new ExpensePayrollCategory(this);
		}
		#endregion Clonable

		/// <summary>
		/// Copies the interface references back into the type and id columns through the public
		/// setters, so only values that differ raise change events.
		/// </summary>
		private void CopyCategoryRefVOToDataEntity() {
			if (_calculationBasisPayrollCategoryVO != null) {
				this.CalculationBasisPayrollCategoryType = (int)this._calculationBasisPayrollCategoryVO.PayrollCategoryTypeEnum;
				this.CalculationBasisPayrollCategoryId = this._calculationBasisPayrollCategoryVO.PayrollCategoryId;
			}

			if (_limitPayrollCategoryVO != null) {
				this.LimitPayrollCategoryType = (int)this._limitPayrollCategoryVO.PayrollCategoryTypeEnum;
				this.LimitPayrollCategoryId = this._limitPayrollCategoryVO.PayrollCategoryId;
			}
		}

		#region IEntityChanges

		public override void PrepareForInsert() {
			// Runs before the base and exemption preparation, so the columns already hold the
			// current reference values when those run.
			CopyCategoryRefVOToDataEntity();

			base.PrepareForInsert();
			ExemptionsDelegate.PrepareForInsert();
		}

		public override IEnumerable<IPersistable> GetListForAttach() {
			// Adds the exemption entities after the base entities, so they are attached together
			// with this category.
			return base.GetListForAttach().Concat(ExemptionsDelegate.GetListForAttach());
		}

		public override IChangeList<IPersistable> GetChangeListForDelete() {
			// Add related Entities to the changeList to be deleted
			return ExemptionsDelegate.GetChangeListForDelete().MergeWith(base.GetChangeListForDelete());
		}

		public override void PrepareForUpdate() {
			// Same order as PrepareForInsert: sync the references, then the base, then the
			// exemptions.
			CopyCategoryRefVOToDataEntity();

			base.PrepareForUpdate();
			ExemptionsDelegate.PrepareForUpdate();
		}

		public override IChangeList<IPersistable> GetChangeListForUpdate() {
			// Starts from the exemption entities and merges in the base change list for the
			// update.
			var changeList = this.ExemptionsDelegate.GetChangeListForUpdate();

			// Add related Entities to the changeList to be updated

			return changeList.MergeWith(base.GetChangeListForUpdate());
		}

		#endregion IEntityChanges

	}
}
