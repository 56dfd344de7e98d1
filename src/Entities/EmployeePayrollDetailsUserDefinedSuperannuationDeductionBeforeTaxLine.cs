/*
 * Models a settable financial payroll-details line that points at a
 * superannuation-deduction-before-tax category. The link is stored twice: as the category object
 * and as the integer PayrollCategoryId column. Assigning the object stores its RealId as the key,
 * or 0 for null. SuperannuationDeductionBeforeTaxPayrollCategoryId is a pass-through to that key.
 * Real changes raise changing and changed notices and end with forced change detection. Clone
 * returns a new line made by a protected constructor that runs the parameterless constructor and
 * then Copy.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
   [global::System.Serializable]
   public class EmployeePayrollDetailsUserDefinedSuperannuationDeductionBeforeTaxLine : VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePayrollDetailsSettableFinancialLine, global::VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIEmployeePayrollDetailsUserDefinedSuperannuationDeductionBeforeTaxLine , global::VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePayrollDetailsUserDefinedSuperannuationDeductionBeforeTaxLine
   {
      public EmployeePayrollDetailsUserDefinedSuperannuationDeductionBeforeTaxLine()
      {
         // Kind 13, matching the static TypeId field below.
         _Type = 13;
      }
      /// <summary>
      /// Chains to this() so _Type is set before the loader and load invoker are stored for the
      /// navigation getter.
      /// </summary>
      public EmployeePayrollDetailsUserDefinedSuperannuationDeductionBeforeTaxLine(global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : 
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
      public VALNEVIK.Huxley.BusinessLayer.Entities.SuperannuationDeductionBeforeTaxPayrollCategory SuperannuationDeductionBeforeTaxPayrollCategory
      {
         get
         {
            _LazyLoader?.Load(this, "SuperannuationDeductionBeforeTaxPayrollCategory");
#pragma warning disable 4014
            // The invoker's result is not awaited; warning 4014 is disabled only around this call.
            _LoadInvoker?.Invoke(_SuperannuationDeductionBeforeTaxPayrollCategory);
#pragma warning restore 4014
            return _SuperannuationDeductionBeforeTaxPayrollCategory;
         }
         set
         {
            if (_SuperannuationDeductionBeforeTaxPayrollCategory != value) {
               SendPropertyChanging();
               _SuperannuationDeductionBeforeTaxPayrollCategory = value;
               SendPropertyChanged(nameof(SuperannuationDeductionBeforeTaxPayrollCategory));
               if (value != null) {
                  // The key is written to the field directly, after the changed notice for the
                  // reference, so no notice for PayrollCategoryId itself is raised.
                  _PayrollCategoryId = ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
               } else {
                  _PayrollCategoryId = 0;
               }
               ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
         }
      }
      public int SuperannuationDeductionBeforeTaxPayrollCategoryId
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
         return new EmployeePayrollDetailsUserDefinedSuperannuationDeductionBeforeTaxLine(this);
      }
      protected EmployeePayrollDetailsUserDefinedSuperannuationDeductionBeforeTaxLine(EmployeePayrollDetailsUserDefinedSuperannuationDeductionBeforeTaxLine other) : 
              this()
      {
         // No Copy is declared in this class, so this call binds to one inherited from the base
         // line.
         Copy(other);
      }
      private int _PayrollCategoryId = default;
      private VALNEVIK.Huxley.BusinessLayer.Entities.SuperannuationDeductionBeforeTaxPayrollCategory _SuperannuationDeductionBeforeTaxPayrollCategory = default;
      [global::System.NonSerialized]
      public static int EmployeePayrollDetailsUserDefinedSuperannuationDeductionBeforeTaxLine_TypeId = 13;
   }
}
