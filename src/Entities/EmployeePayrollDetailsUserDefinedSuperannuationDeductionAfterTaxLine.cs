/*
 * Models a settable financial payroll-details line tied to a superannuation-deduction-after-tax
 * category, held both as a category reference and as the integer PayrollCategoryId column. The
 * reference setter copies the category's RealId into the key, or 0 when set to null.
 * SuperannuationDeductionAfterTaxPayrollCategoryId simply reads and writes that key. Every
 * effective change raises a changing notice, then a changed notice, then forces change detection
 * through IEntityServices. Clone builds the copy through a protected constructor that runs the
 * parameterless one and then the inherited Copy.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
   [global::System.Serializable]
   public class EmployeePayrollDetailsUserDefinedSuperannuationDeductionAfterTaxLine : VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePayrollDetailsSettableFinancialLine, global::VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIEmployeePayrollDetailsUserDefinedSuperannuationDeductionAfterTaxLine , global::VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePayrollDetailsUserDefinedSuperannuationDeductionAfterTaxLine
   {
      public EmployeePayrollDetailsUserDefinedSuperannuationDeductionAfterTaxLine()
      {
         // Kind 14, kept equal to
         // EmployeePayrollDetailsUserDefinedSuperannuationDeductionAfterTaxLine_TypeId.
         _Type = 14;
      }
      public EmployeePayrollDetailsUserDefinedSuperannuationDeductionAfterTaxLine(global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : 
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
               // The changing notice comes before the write and the changed notice after it, so
               // listeners see the old value first and the new value second.
               SendPropertyChanging();
               _PayrollCategoryId = value;
               SendPropertyChanged(nameof(PayrollCategoryId));
               ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
         }
      }
      [Mapped]
      public VALNEVIK.Huxley.BusinessLayer.Entities.SuperannuationDeductionAfterTaxPayrollCategory SuperannuationDeductionAfterTaxPayrollCategory
      {
         get
         {
            // Runs on every read. When the constructor received no loader, the call is skipped and
            // the field is returned unchanged.
            _LazyLoader?.Load(this, "SuperannuationDeductionAfterTaxPayrollCategory");
#pragma warning disable 4014
            _LoadInvoker?.Invoke(_SuperannuationDeductionAfterTaxPayrollCategory);
#pragma warning restore 4014
            return _SuperannuationDeductionAfterTaxPayrollCategory;
         }
         set
         {
            if (_SuperannuationDeductionAfterTaxPayrollCategory != value) {
               SendPropertyChanging();
               _SuperannuationDeductionAfterTaxPayrollCategory = value;
               SendPropertyChanged(nameof(SuperannuationDeductionAfterTaxPayrollCategory));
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
      /// This has no mapping attributes and passes straight to PayrollCategoryId. Its setter's
      /// equality check therefore applies, and notices are raised under the name PayrollCategoryId.
      /// </summary>
      public int SuperannuationDeductionAfterTaxPayrollCategoryId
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
         return new EmployeePayrollDetailsUserDefinedSuperannuationDeductionAfterTaxLine(this);
      }
      protected EmployeePayrollDetailsUserDefinedSuperannuationDeductionAfterTaxLine(EmployeePayrollDetailsUserDefinedSuperannuationDeductionAfterTaxLine other) : 
              this()
      {
         Copy(other);
      }
      private int _PayrollCategoryId = default;
      private VALNEVIK.Huxley.BusinessLayer.Entities.SuperannuationDeductionAfterTaxPayrollCategory _SuperannuationDeductionAfterTaxPayrollCategory = default;
      [global::System.NonSerialized]
      public static int EmployeePayrollDetailsUserDefinedSuperannuationDeductionAfterTaxLine_TypeId = 14;
   }
}
