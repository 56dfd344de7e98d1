/*
 * Models one payroll-details line linked to a superannuation expense category, storing the link
 * both as an object reference and as the integer PayrollCategoryId column. The reference setter
 * writes the category's RealId into that key, or 0 when cleared, and
 * SuperannuationExpensePayrollCategoryId reads and writes the same key under another name. Each
 * effective change raises changing and changed notices and then forces change detection. Clone
 * copies the line through a protected constructor that runs the parameterless constructor and then
 * the inherited Copy.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
   [global::System.Serializable]
   public class EmployeePayrollDetailsSuperannuationExpenseLine : VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePayrollDetailsFinancialLine, global::VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIEmployeePayrollDetailsSuperannuationExpenseLine , global::VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePayrollDetailsSuperannuationExpenseLine
   {
      public EmployeePayrollDetailsSuperannuationExpenseLine()
      {
         // Sets the line's kind to 9, the same value held in
         // EmployeePayrollDetailsSuperannuationExpenseLine_TypeId, so the two have to change
         // together.
         _Type = 9;
      }
      /// <summary>
      /// Entity Framework Core can inject an ILazyLoader through this constructor. It runs the
      /// parameterless constructor first, so _Type is already set before the loader and load
      /// invoker are kept for the navigation getter.
      /// </summary>
      public EmployeePayrollDetailsSuperannuationExpenseLine(global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : 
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
            // Assigning the current value does nothing: no notices and no change detection.
            if (_PayrollCategoryId != value) {
               SendPropertyChanging();
               _PayrollCategoryId = value;
               SendPropertyChanged(nameof(PayrollCategoryId));
               ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
         }
      }
      [Mapped]
      public VALNEVIK.Huxley.BusinessLayer.Entities.SuperannuationExpensePayrollCategory SuperannuationExpensePayrollCategory
      {
         get
         {
            _LazyLoader?.Load(this, "SuperannuationExpensePayrollCategory");
#pragma warning disable 4014
            _LoadInvoker?.Invoke(_SuperannuationExpensePayrollCategory);
#pragma warning restore 4014
            return _SuperannuationExpensePayrollCategory;
         }
         set
         {
            if (_SuperannuationExpensePayrollCategory != value) {
               SendPropertyChanging();
               _SuperannuationExpensePayrollCategory = value;
               SendPropertyChanged(nameof(SuperannuationExpensePayrollCategory));
               if (value != null) {
                  // The key is written to the field rather than through PayrollCategoryId, so no
                  // separate notice for PayrollCategoryId is raised. The changed notice above
                  // fires while the old id is still stored.
                  _PayrollCategoryId = ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
               } else {
                  _PayrollCategoryId = 0;
               }
               ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
         }
      }
      public int SuperannuationExpensePayrollCategoryId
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
      public override VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIEmployeePayrollDetailsLineBase Clone()
      {
         return new EmployeePayrollDetailsSuperannuationExpenseLine(this);
      }
      protected EmployeePayrollDetailsSuperannuationExpenseLine(EmployeePayrollDetailsSuperannuationExpenseLine other) : 
              this()
      {
         Copy(other);
      }
      private int _PayrollCategoryId = default;
      private VALNEVIK.Huxley.BusinessLayer.Entities.SuperannuationExpensePayrollCategory _SuperannuationExpensePayrollCategory = default;
      [global::System.NonSerialized]
      public static int EmployeePayrollDetailsSuperannuationExpenseLine_TypeId = 9;
   }
}
