using System;
using System.Collections.Generic;
using System.ComponentModel;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.Utilities;
using ISAPIPayrollCategoryBase = VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIPayrollCategoryBase;

namespace VALNEVIK.Huxley.BusinessLayer.Entities;

public partial class PayrollCategoryBase : ISAPIPayrollCategoryBase
{
    /// <summary>
    /// Gets or sets a value indicating whether the UID will be supplied via StoredProcedures.
    /// </summary>
    public bool UseSuppliedUid { get; set; }

    /// <summary>
    /// The interface exposes the enum while the column stores an int, so this casts both ways
    /// without range checks; an int with no matching STPCategory member passes through unchanged.
    /// </summary>
    STPCategory IPayrollCategoryBase.StpCategory
    {
        get => (STPCategory)StpCategory;
        set => StpCategory = (int)value;
    }
    STPCategory IPayrollCategoryBase.Stp2Category
    {
        get => (STPCategory)Stp2Category;
        set => Stp2Category = (int)value;
    }
    #region OnCreated

    /// <summary>
    /// Called when instance is created.
    /// </summary>
    private void OnCreated()
    {
        // A fresh UID and timestamp are set for every new instance; CreateFromDynamic and
        // materialised values overwrite them by writing the fields directly.
        _UID = Guid.NewGuid();
        _LastModified = DateUtility.NowForServices();

        // Subscribing here ties every instance, including copies, to its own change handler from
        // construction onward.
        this.PropertyChanged += OnPropertyChangedEvent;
    }
    #endregion

    #region ISAPIPayrollCategoryType implementation

    /// <summary>
    /// See <see cref="ISAPIPayrollCategoryType.PayrollCategory_TypeIds"/>
    /// </summary>
    /// <remarks>
    /// Defined in boh as PayrollCategory_TypeIds = new List<int>() { 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15 }.
    /// Note that there remains no abstract class directly implementing this - it's just copied over
    /// all the subclasses of PayrollCategoryBase.
    /// </remarks>
    [NonSerialized]
    public static IEnumerable<int> PayrollCategoryBase_TypeIds = new List<int> { 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15 };
    #endregion

    #region IBasicPayrollCategoryRef implementation
    /// <summary>
    /// Creates a reference value object for this instance.
    /// </summary>
    public virtual IBasicPayrollCategoryRef CreateReference()
    {
        // Subclasses supply the type through GetPayrollCategoryType, so a reference built on this
        // base always carries Unknown.
        return new BasicPayrollCategoryRefVO(GetPayrollCategoryType(), Id);
    }

    /// <summary>
    /// Gets the PayrollCategory Type
    /// </summary>
    public virtual PayrollCategoryType GetPayrollCategoryType()
    {
        return PayrollCategoryType.Unknown;
    }
    #endregion

    #region Dependency tracking implementation

    /// <summary>
    /// Checks whether this instance (or anything references it) depends on any of the payroll categories referenced in the given collection.
    /// </summary>
    /// <param name="payrollCategoryRefs">A collection of <see cref="IBasicPayrollCategoryRef"/> references to search for.</param>
    /// <returns>True if this instance is dependent on any of the given references.</returns>
    public virtual bool DependsOn(HashSet<IBasicPayrollCategoryRef> payrollCategoryRefs)
    {
        // The base has no dependencies; subclasses that reference other categories must override
        // this to report them.
        return false;
    }

    #endregion

    #region CreateFromDynamic

    /// <summary>
    /// Writes the backing fields directly, so no change events fire, the Type discriminator check
    /// is skipped and LastModified is not range-checked against SQL datetime.
    /// </summary>
    protected static void CreateFromDynamic(PayrollCategoryBase newcategory, dynamic category)
    {
        // Type is assigned from the source here, even though the Type property setter rejects any
        // change of value.
        newcategory._Type = category.Type;
        newcategory._ChangeCtr = category.ChangeCtr;
        newcategory._Description = category.Description;
        newcategory._IsSystem = category.IsSystem;
        newcategory._UID = category.UID;
        newcategory._LastModified = category.LastModified;
        newcategory._StpCategory = category.StpCategory;
        newcategory._Stp2Category = category.Stp2Category;
    }
    #endregion

}
