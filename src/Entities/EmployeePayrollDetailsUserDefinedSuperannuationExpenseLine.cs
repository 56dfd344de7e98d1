/*
 * Models a settable financial payroll-details line for a user-defined superannuation expense
 * category, keeping the category reference and the integer PayrollCategoryId key together. When
 * the reference is set, the key takes the category's RealId, or 0 if the reference is null.
 * SuperannuationExpensePayrollCategoryId is only an alias of that key. Each real change sends
 * changing and changed notices and then forces change detection. Clone makes a new line through a
 * protected constructor, which sets the kind and then calls Copy.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
   [global::System.Serializable]
   public class EmployeePayrollDetailsUserDefinedSuperannuationExpenseLine : VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePayrollDetailsSettableFinancialLine, global::VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIEmployeePayrollDetailsUserDefinedSuperannuationExpenseLine , global::VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePayrollDetailsUserDefinedSuperannuationExpenseLine
   {
      public EmployeePayrollDetailsUserDefinedSuperannuationExpenseLine()
      {
         // Kind 12, the same value as
         // EmployeePayrollDetailsUserDefinedSuperannuationExpenseLine_TypeId.
         _Type = 12;
      }
      public EmployeePayrollDetailsUserDefinedSuperannuationExpenseLine(global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : 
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
            // Equal values return at once, so no notice or change detection is raised.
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
            // Loads the navigation through the injected loader on every read, then hands the field
            // to the load invoker without waiting for it.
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
                  _PayrollCategoryId = ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
               } else {
                  _PayrollCategoryId = 0;
               }
               ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
         }
      }
      /// <summary>
      /// Another name for PayrollCategoryId; changes made through it raise notices under
      /// PayrollCategoryId.
      /// </summary>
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
         // Uses the protected copy constructor, which runs this() and then the inherited Copy.
         return new EmployeePayrollDetailsUserDefinedSuperannuationExpenseLine(this);
      }
      protected EmployeePayrollDetailsUserDefinedSuperannuationExpenseLine(EmployeePayrollDetailsUserDefinedSuperannuationExpenseLine other) : 
              this()
      {
         Copy(other);
      }
      private int _PayrollCategoryId = default;
      private VALNEVIK.Huxley.BusinessLayer.Entities.SuperannuationExpensePayrollCategory _SuperannuationExpensePayrollCategory = default;
      [global::System.NonSerialized]
      public static int EmployeePayrollDetailsUserDefinedSuperannuationExpenseLine_TypeId = 12;
   }
}
