/*
 * Models a settable financial payroll-details line tied to a deduction category, and keeps both
 * sides of that link in step. Setting DeductionPayrollCategory removes the line from the old
 * category's EmployeePayrollDetailsUserDefinedDeductionLine collection and adds it to the new one.
 * It also copies the new category's RealId into PayrollCategoryId, or 0 when cleared.
 * DeductionPayrollCategoryId is the same key under another name. Each effective change raises
 * changing and changed notices and then forces change detection. Clone goes through a protected
 * constructor whose Copy sets the key and then the base state.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
   [global::System.Serializable]
   public class EmployeePayrollDetailsUserDefinedDeductionLine : VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePayrollDetailsSettableFinancialLine, global::VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIEmployeePayrollDetailsUserDefinedDeductionLine , global::VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePayrollDetailsUserDefinedDeductionLine
   {
      public EmployeePayrollDetailsUserDefinedDeductionLine()
      {
         _Type = 4;
      }
      public EmployeePayrollDetailsUserDefinedDeductionLine(global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : 
              this()
      {
         _LazyLoader = lazyLoader;
         _LoadInvoker = loadInvoker;
      }
      [Mapped]
      [global::System.ComponentModel.DataAnnotations.Schema.Column("PayrollCategoryId")]
      public int PayrollCategoryId
      {
         get
         {
            return _PayrollCategoryId;
         }
         set
         {
            if (_PayrollCategoryId != value) {
               SendPropertyChanging();
               _PayrollCategoryId = value;
               SendPropertyChanged(nameof(PayrollCategoryId));
               ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
         }
      }
      [Mapped]
      public VALNEVIK.Huxley.BusinessLayer.Entities.DeductionPayrollCategory DeductionPayrollCategory
      {
         get
         {
            _LazyLoader?.Load(this, "DeductionPayrollCategory");
#pragma warning disable 4014
            _LoadInvoker?.Invoke(_DeductionPayrollCategory);
#pragma warning restore 4014
            return _DeductionPayrollCategory;
         }
         set
         {
      // Holds the old category so the line can still be detached from it after the field moves on.
      var __existing = _DeductionPayrollCategory;
            if (__existing != value) {
      SendPropertyChanging();
               if (__existing != null) {
                  // The field is cleared before Remove, so anything Remove runs back on this line
                  // already finds no category.
                  _DeductionPayrollCategory = null;
                  __existing.EmployeePayrollDetailsUserDefinedDeductionLine.Remove(this);
               }
               _DeductionPayrollCategory = value;
               if (value != null) {
                  value.EmployeePayrollDetailsUserDefinedDeductionLine.Add(this);
                  _PayrollCategoryId = ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
               } else {
                  _PayrollCategoryId = 0;
               }
               // Unlike the plain id setter, the changed notice here fires only after both
               // collections and the key are updated, so listeners see the final state.
               SendPropertyChanged(nameof(DeductionPayrollCategory));
               ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
         }
      }
      [VALNEVIK.Huxley.BusinessLayer.Core.MapPropertyFrom(nameof(PayrollCategoryId))]
      public int DeductionPayrollCategoryId
      {
         get
         {
            return PayrollCategoryId;
         }
         set
         {
            PayrollCategoryId = value;
         }
      }
      protected EmployeePayrollDetailsUserDefinedDeductionLine(EmployeePayrollDetailsUserDefinedDeductionLine source) : 
              this()
      {
         Copy(source);
      }
      protected void Copy(EmployeePayrollDetailsUserDefinedDeductionLine other)
      {
         // This goes through the property setter, so the copy raises notices and forced change
         // detection for the key before the base state is copied. Only the category's key is
         // carried over, not the category object.
         DeductionPayrollCategoryId = other.DeductionPayrollCategoryId;
         base.Copy(other);
      }
      public override VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIEmployeePayrollDetailsLineBase Clone()
      {
         return new EmployeePayrollDetailsUserDefinedDeductionLine(this);
      }
      private int _PayrollCategoryId = default;
      private VALNEVIK.Huxley.BusinessLayer.Entities.DeductionPayrollCategory _DeductionPayrollCategory = default;
      [global::System.NonSerialized]
      public static int EmployeePayrollDetailsUserDefinedDeductionLine_TypeId = 4;
   }
}
