#pragma warning disable 1591

using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// There are no comments for TaxPayrollCategory in the schema.
	/// </summary>
	[global::System.Serializable]
	public class TaxPayrollCategory : VALNEVIK.Huxley.BusinessLayer.Entities.PayrollCategory, 
		VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPITaxPayrollCategory,
		VALNEVIK.Huxley.API.Entities.PayrollAU.ITaxPayrollCategory,
		VALNEVIK.Huxley.API.Entities.PayrollAU.IPayrollCategory,
		VALNEVIK.Huxley.API.Entities.PayrollAU.IPayrollCategoryBase,
		VALNEVIK.Huxley.API.Core.IAggregateRoot,
		VALNEVIK.Huxley.API.Core.ICloneable<VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPITaxPayrollCategory>
	{
		/// <summary>
		/// The value 7 matches what the constructor writes to _Type; keep the two equal.
		/// </summary>
		[global::System.NonSerialized]
		public static int TaxPayrollCategory_TypeId = 7;

		/// <summary>
		/// Constructs a new instance of the <see cref="global::VALNEVIK.Huxley.BusinessLayer.Entities.TaxPayrollCategory" /> type.
		/// </summary>
		public TaxPayrollCategory() 
			: base()
		{
			// The category type is fixed at construction, so every instance of this class has type
			// 7.
			_Type = 7;
		}

		/// <summary>
		/// Constructs a new instance of the <see cref="Huxley.BusinessLayer.Entities.TaxPayrollCategory" /> type.
		/// </summary>
		public TaxPayrollCategory(global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		/// <summary>
		/// Constructs a new instance of the <see cref="Huxley.BusinessLayer.Entities.TaxPayrollCategory" /> type. Using a source object to initialize the new instance.
		/// </summary>
		/// <param name="source">The source object.</param>
		protected TaxPayrollCategory(global::VALNEVIK.Huxley.BusinessLayer.Entities.TaxPayrollCategory source) : this()
		{
			// The source is copied through base.Copy, since this class adds no fields of its own.
			Copy(source);
        }

		/// <summary>
		/// Copies member properties from a source instance.
		/// </summary>
		/// <param name="other">The TaxPayrollCategory instance being copied from.</param>
		protected void Copy(TaxPayrollCategory other)
		{
			base.Copy(other);

        }

		/// <summary>
		/// Creates a copy of the current instance.
		/// </summary>
		public VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPITaxPayrollCategory Clone() => new VALNEVIK.Huxley.BusinessLayer.Entities.TaxPayrollCategory(this);

		public override global::VALNEVIK.Huxley.API.Entities.PayrollAU.PayrollCategoryType GetPayrollCategoryType() => global::VALNEVIK.Huxley.API.Entities.PayrollAU.PayrollCategoryType.Tax;

		/// <summary>
		/// The category counts as dependent when any reference in the set is a Superannuation
		/// category, so its calculation depends on superannuation results; an empty set gives
		/// false.
		/// </summary>
		public override bool DependsOn(global::System.Collections.Generic.HashSet<global::VALNEVIK.Huxley.API.ValueObjects.IBasicPayrollCategoryRef> payrollCategoryRefs)
		{
			// Every reference is cast to the generic category reference type, so an element of any
			// other type throws InvalidCastException.
			return payrollCategoryRefs.Where(pcr => ((global::VALNEVIK.Huxley.API.ValueObjects.IPayrollCategoryRef<global::VALNEVIK.Huxley.API.Entities.PayrollAU.PayrollCategoryType>)pcr).PayrollCategoryTypeEnum == global::VALNEVIK.Huxley.API.Entities.PayrollAU.PayrollCategoryType.Superannuation).Any();
		}

		protected override void SendPropertyChanged(string propertyName)
		{
			// Any change to StpCategory is copied into Stp2Category before notification, so the
			// two stay equal; setting Stp2Category may itself raise a change for it.
			if (propertyName == "StpCategory")
			{
				Stp2Category = StpCategory;
			}
			// Notification goes through SendObjectPropertyChanged rather than the base
			// SendPropertyChanged.
			SendObjectPropertyChanged(propertyName);
		}
	}
}

#pragma warning restore 1591
