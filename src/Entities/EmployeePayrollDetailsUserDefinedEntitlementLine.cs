/*
 * Models a payroll-details line for an entitlement category that records a decimal number of
 * hours; it derives from the line base rather than from a financial line. The category link is
 * kept as a private, non-serialized reference plus the public integer PayrollCategoryId. The
 * reference setter fills that key from the category's RealId (0 on null), and
 * EntitlementPayrollCategoryId reads and writes it under another name. Hours is checked against a
 * SQL decimal of precision 19 and scale 6 before it is stored. Clone copies hours, key and base
 * state through a protected constructor.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
   [global::System.Serializable]
   public class EmployeePayrollDetailsUserDefinedEntitlementLine : VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePayrollDetailsLineBase, global::VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIEmployeePayrollDetailsUserDefinedEntitlementLine , global::VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePayrollDetailsUserDefinedEntitlementLine
   {
      /// <summary>
      /// Sets kind 6, matching EmployeePayrollDetailsUserDefinedEntitlementLine_TypeId.
      /// </summary>
      public EmployeePayrollDetailsUserDefinedEntitlementLine()
      {
         _Type = 6;
      }
      public EmployeePayrollDetailsUserDefinedEntitlementLine(global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : 
              this()
      {
         _LazyLoader = lazyLoader;
         _LoadInvoker = loadInvoker;
      }
      [Mapped]
      [global::System.ComponentModel.DataAnnotations.Schema.Column("Hours")]
      public decimal Hours
      {
         get
         {
            return _Hours;
         }
         set
         {
            // For the same value there is no check and no notice.
            if (_Hours != value) {
               try {
                  // The converted value is thrown away; the call only tests that the value fits
                  // precision 19 and scale 6, which allows at most 13 digits before the point. For
                  // example, 10000000000000 has 14 integer digits and fails here.
                  global::System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new global::System.Data.SqlTypes.SqlDecimal(value), 19, 6);
               } catch (global::System.Exception ex) {
                   // Any conversion failure becomes a HuxleyDataException with NumberOutOfRange.
                   // It is thrown before any notice, so _Hours keeps its old value.
                   throw new global::VALNEVIK.Huxley.API.HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.NumberOutOfRange, ex);
               }
               SendPropertyChanging();
               _Hours = value;
               SendPropertyChanged(nameof(Hours));
               ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
         }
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
      /// <summary>
      /// Private, so outside code reaches the category only through its key.
      /// </summary>
      [Mapped]
      private VALNEVIK.Huxley.BusinessLayer.Entities.EntitlementPayrollCategory EntitlementPayrollCategory
      {
         get
         {
            _LazyLoader?.Load(this, "EntitlementPayrollCategory");
#pragma warning disable 4014
            _LoadInvoker?.Invoke(_EntitlementPayrollCategory);
#pragma warning restore 4014
            return _EntitlementPayrollCategory;
         }
         set
         {
            if (_EntitlementPayrollCategory != value) {
               SendPropertyChanging();
               _EntitlementPayrollCategory = value;
               SendPropertyChanged(nameof(EntitlementPayrollCategory));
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
      public int EntitlementPayrollCategoryId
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
      protected EmployeePayrollDetailsUserDefinedEntitlementLine(EmployeePayrollDetailsUserDefinedEntitlementLine source) : 
              this()
      {
         Copy(source);
      }
      protected void Copy(EmployeePayrollDetailsUserDefinedEntitlementLine other)
      {
         // The category is copied by id alone, so the clone refers to the same category by key.
         Hours = other.Hours;
         EntitlementPayrollCategoryId = other.EntitlementPayrollCategoryId;
         // Hours and the key were set through their setters just above. That applies the range
         // check and raises change notices on the copy before the base state is copied.
         base.Copy(other);
      }
      public override VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIEmployeePayrollDetailsLineBase Clone()
      {
         return new EmployeePayrollDetailsUserDefinedEntitlementLine(this);
      }
      private decimal _Hours = default;
      private int _PayrollCategoryId = default;
      /// <summary>
      /// Not serialized, so a serialized line carries the category only through _PayrollCategoryId.
      /// </summary>
      [global::System.NonSerialized]
      private VALNEVIK.Huxley.BusinessLayer.Entities.EntitlementPayrollCategory _EntitlementPayrollCategory = default;
      [global::System.NonSerialized]
      public static int EmployeePayrollDetailsUserDefinedEntitlementLine_TypeId = 6;
   }
}
