/*
 * Models a payroll-details line tied to a tax payroll category. The link is held as a
 * TaxPayrollCategory reference plus the integer PayrollCategoryId column, which the reference
 * setter keeps in step (the category's RealId, or 0 on null), and TaxPayrollCategoryId reads and
 * writes that same key. Changes raise changing and changed notices and force change detection. The
 * parameterless constructor, which every other constructor chains to, subscribes the line to its
 * own PropertyChanged event. Clone copies the line through a protected constructor and the Copy
 * overload here.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
   [global::System.Serializable]
   public class EmployeePayrollDetailsTaxLine : VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePayrollDetailsFinancialLine, global::VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIEmployeePayrollDetailsTaxLine , global::VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePayrollDetailsTaxLine
   {
      /// <summary>
      /// Subscribes OnPropertyChangedEvent. Every constructor reaches this through this() exactly
      /// once, so each instance holds one subscription.
      /// </summary>
      private void OnCreated()
      {
         PropertyChanged += new global::System.ComponentModel.PropertyChangedEventHandler(OnPropertyChangedEvent);
      }
      public EmployeePayrollDetailsTaxLine()
      {
         _Type = 2;
         OnCreated();
      }
      public EmployeePayrollDetailsTaxLine(global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : 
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
            // Equal values are ignored, so assigning the same id again raises nothing.
            if (_PayrollCategoryId != value) {
               SendPropertyChanging();
               _PayrollCategoryId = value;
               SendPropertyChanged(nameof(PayrollCategoryId));
               ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
         }
      }
      [Mapped]
      public VALNEVIK.Huxley.BusinessLayer.Entities.TaxPayrollCategory TaxPayrollCategory
      {
         get
         {
            // Asks the injected loader to load the navigation on each read. It then passes the
            // field to the load invoker without awaiting its result; warning 4014 is silenced for
            // that call.
            _LazyLoader?.Load(this, "TaxPayrollCategory");
#pragma warning disable 4014
            _LoadInvoker?.Invoke(_TaxPayrollCategory);
#pragma warning restore 4014
            return _TaxPayrollCategory;
         }
         set
         {
            if (_TaxPayrollCategory != value) {
               SendPropertyChanging();
               _TaxPayrollCategory = value;
               SendPropertyChanged(nameof(TaxPayrollCategory));
               if (value != null) {
                  _PayrollCategoryId = ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
               } else {
                  _PayrollCategoryId = 0;
               }
               ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
         }
      }
      [VALNEVIK.Huxley.BusinessLayer.Core.MapPropertyFrom(nameof(PayrollCategoryId))]
      public int TaxPayrollCategoryId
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
      protected EmployeePayrollDetailsTaxLine(EmployeePayrollDetailsTaxLine source) : 
              this()
      {
         Copy(source);
      }
      protected void Copy(EmployeePayrollDetailsTaxLine other)
      {
         // The base state and the category id are copied here.
         base.Copy(other);
         // The key is copied straight into the field, so no property notices or change detection
         // fire on the new copy for it.
         _PayrollCategoryId = other._PayrollCategoryId;
      }
      public override VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIEmployeePayrollDetailsLineBase Clone()
      {
         return new EmployeePayrollDetailsTaxLine(this);
      }
      private int _PayrollCategoryId = default;
      private VALNEVIK.Huxley.BusinessLayer.Entities.TaxPayrollCategory _TaxPayrollCategory = default;
      [global::System.NonSerialized]
      public static int EmployeePayrollDetailsTaxLine_TypeId = 2;
   }
}
