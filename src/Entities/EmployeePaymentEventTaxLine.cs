namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using System;
	using System.Linq;
	using Microsoft.EntityFrameworkCore.Infrastructure;
	using VALNEVIK.Huxley.Services.API.PayrollAU;
	using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
	using VALNEVIK.Huxley.API.Entities.PayrollAU;
	using VALNEVIK.Huxley.BusinessLayer.Core;
	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.Utilities.Context;

	/// <summary>
	/// Entity class which represents the entity 'EmployeePaymentEventTaxLine'.<br/><br/>
	/// Generated on 2026-06-12 15:55:43.
	/// </summary>
	[System.Serializable]
	public class EmployeePaymentEventTaxLine : EmployeePaymentEventFinancialLine, ISAPIEmployeePaymentEventTaxLine, IEmployeePaymentEventTaxLine
	{
		#region Private Variables
		/// <summary>
		/// Backing field for PayrollCategoryId; the PayrollCategory setter also writes it directly,
		/// so it stays in step with the navigation without raising a second change notification.
		/// </summary>
		private int _PayrollCategoryId;
		private bool _IsLiabilityPaid;
		[NonSerialized]private PayrollCategory _PayrollCategory;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="EmployeePaymentEventTaxLine" /> class.
		/// </summary>
		public EmployeePaymentEventTaxLine() : base()
		{
			_PayrollCategory = null;
			// The type discriminator 2 marks this line as a tax line and must match
			// EmployeePaymentEventTaxLine_TypeId, which holds the same value.
			base._Type = 2;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EmployeePaymentEventTaxLine" /> class using lazy loading and loadinvoker.
		/// </summary>
		public EmployeePaymentEventTaxLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets or sets the PayrollCategoryId. 
		///<br />Mapped to column 'EmployeePaymentEventTaxLine.PayrollCategoryId'
		/// </summary>
		[global::System.ComponentModel.DataAnnotations.Schema.Column("PayrollCategoryId")]
		[MappedAttribute]
		public int PayrollCategoryId
		{
			get { return _PayrollCategoryId; }
			set { if (!_PayrollCategoryId.Equals(value))
			{
				SendPropertyChanging();
				_PayrollCategoryId = value;
				SendPropertyChanged("PayrollCategoryId");
				((IEntityServices)this).ForceDetectChanges();
			} }
		}

		/// <summary>
		/// Gets or sets the IsLiabilityPaid. 
		///<br />Mapped to column 'EmployeePaymentEventTaxLine.IsLiabilityPaid'
		/// </summary>
		[global::System.ComponentModel.DataAnnotations.Schema.Column("IsLiabilityPaid")]
		[MappedAttribute]
		public bool IsLiabilityPaid
		{
			get { return _IsLiabilityPaid; }
			set { if (!_IsLiabilityPaid.Equals(value))
			{
				SendPropertyChanging();
				_IsLiabilityPaid = value;
				SendPropertyChanged("IsLiabilityPaid");
				((IEntityServices)this).ForceDetectChanges();
			} }
		}

		/// <summary>
		/// Sets the PayrollCategory. 
		///<br />Mapped to foreign key on column 'EmployeePaymentEventTaxLine.PayrollCategoryId'
		/// </summary>
		[MappedAttribute]
		private global::VALNEVIK.Huxley.BusinessLayer.Entities.PayrollCategory PayrollCategory
		{
			// The lazy loader runs first so the invoker sees the loaded category; if both are
			// null, as with the parameterless constructor, the field is returned as it stands,
			// possibly null.
			get { _LazyLoader?.Load(this, "PayrollCategory"); _LoadInvoker?.Invoke(_PayrollCategory); return _PayrollCategory; }
			set { if (!ReferenceEquals(_PayrollCategory, value))
			{
				SendPropertyChanging();
				_PayrollCategory = value;
				SendPropertyChanged("PayrollCategory");

				// Clearing the navigation sets the id to 0 rather than null because the column is
				// a non-nullable int.
				if (!ReferenceEquals(value, null)) { _PayrollCategoryId = ((IEntityServices)value).RealId; }
				else { _PayrollCategoryId = 0; }
				((IEntityServices)this).ForceDetectChanges();
			} }
		}

		#endregion

        #region Protected Constructors

		/// <summary>
		/// Protected constructor to create a copy of the entity object.
		/// </summary>
		/// <param name="source">The source object to copy from.</param>
		protected EmployeePaymentEventTaxLine(EmployeePaymentEventTaxLine source) : this(source, false)
		{
		}

		/// <summary>
		/// Protected constructor to create a copy (optionally as a duplicate) of the entity object.
		/// </summary>
		/// <param name="source">The source object to copy from.</param>
		/// <param name="duplicate">Specifies whether this should be a true copy, or a duplicate arrangement.</param>
		protected EmployeePaymentEventTaxLine(EmployeePaymentEventTaxLine source, bool duplicate) : this()
		{
			// Duplicate and Copy are chosen here; the base constructor chain has already set _Type
			// to 2 through this().
			if (duplicate)
			{
				Duplicate(source);
			}
			else
			{
				Copy(source);
			}
		}

		/// <summary>
		/// Copies another instance onto this object.
		/// </summary>
		/// <param name="other">An instance of the object to copy from.</param>
		protected void Copy(EmployeePaymentEventTaxLine other)
		{
			base.Copy(other);
			// Only the category id is copied at this level. IsLiabilityPaid and the
			// PayrollCategory navigation are not carried over, so a clone starts with
			// IsLiabilityPaid false.
			this.TaxPayrollCategoryId = other.TaxPayrollCategoryId;
		}

		#endregion

		#region ICloneable implementation

		/// <summary>
		/// Creates a deep copy of the current entity object.
		/// </summary>
		/// <returns> A copy of the entity object.</returns>
		public override ISAPIEmployeePaymentEventLineBase Clone()
		{
			EmployeePaymentEventTaxLine clone = new EmployeePaymentEventTaxLine(this);
			return clone;
		}

		/// <summary>
		/// Duplicates this item.
		/// </summary>
		/// <returns></returns>
		public override ISAPIEmployeePaymentEventLineBase DuplicateItem()
		{
			EmployeePaymentEventTaxLine clone = new EmployeePaymentEventTaxLine(this, true);
			return clone;
		}

		#endregion

        #region Special Fields

		/// <summary>
		/// This is an alias over PayrollCategoryId, so setting it raises the same change
		/// notifications and forces detect changes.
		/// </summary>
		[MapPropertyFrom("PayrollCategoryId")]
		public int TaxPayrollCategoryId
		{
			get { return PayrollCategoryId; }
			set { PayrollCategoryId = value; }
		}

		#region IEmployeePaymentEventFinancialLine Members

		public override int FacetPayrollCategoryId
		{
			get { return this.TaxPayrollCategoryId; }
		}

		/// <summary>
		/// This is always Tax, whatever category the id points to.
		/// </summary>
		public override PayrollCategoryType FacetPayrollCategoryType
		{
			get { return PayrollCategoryType.Tax; }
		}

		#endregion

		#endregion

		#region Static Fields

		/// <summary>
		/// NonSerialized has no effect on a static field, because statics are never part of an
		/// instance's serialized state.
		/// </summary>
		[NonSerialized]
		public static int EmployeePaymentEventTaxLine_TypeId = 2;

		#endregion
	}

}
