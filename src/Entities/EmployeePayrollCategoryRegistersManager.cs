/*
 * Converts employee payroll category register rows to and from decimal register value objects, and
 * manages the register collections with a lookup by record id. The mappers copy the same three
 * values, month, activity and adjustment, in either direction.
 */
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.Services.API.Entities;
using System.Linq;


namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    internal static class EmployeePayrollCategoryRegisterMappers
    {
        public static IDecimalRegister CreateValueObject(this Entities.EmployeePayrollCategoryRegister dataEntity)
        {
            // Builds a new value object on each call, so edits to it do not reach the data row
            // until they are mapped back.
            return new DecimalRegisterVO(dataEntity.Month, dataEntity.Activity, dataEntity.Adjustment);
        }

        public static Entities.EmployeePayrollCategoryRegister CreateDataEntity(this IDecimalRegister valueObject)
        {

            // Takes the Value of Activity and Adjustment rather than the wrappers themselves, and
            // MonthId becomes Month.
            return new Entities.EmployeePayrollCategoryRegister()
            {
                Activity = valueObject.Activity.Value,
                Adjustment = valueObject.Adjustment.Value,
                Month = valueObject.MonthId
            };
        }

        /// <summary>
        /// Does the same copy as UpdateDataEntity, but as a plain static call with the value object
        /// first; it overwrites an existing row instead of creating one.
        /// </summary>
        public static void TransformValueObjectToDataEntity(IDecimalRegister valueObject, Entities.EmployeePayrollCategoryRegister dataEntity)
        {
            dataEntity.Activity = valueObject.Activity.Value;
            dataEntity.Adjustment = valueObject.Adjustment.Value;
            dataEntity.Month = valueObject.MonthId;
        }

        public static void UpdateDataEntity(this Entities.EmployeePayrollCategoryRegister dataEntity, IDecimalRegister register)
        {
            dataEntity.Activity = register.Activity.Value;
            dataEntity.Adjustment = register.Adjustment.Value;
            dataEntity.Month = register.MonthId;
        }
    }

    public class EmployeePayrollCategoryRegistersManager : BusinessObjectManager<ISAPIEmployeePayrollCategoryRegisters, EmployeePayrollCategoryRegisters>, IEmployeePayrollCategoryRegistersManager
    {
        public EmployeePayrollCategoryRegistersManager(IUnitOfWork dc) : base(dc) { }
        public override ISAPIEmployeePayrollCategoryRegisters GetItemById(int id)
        {
            return Table.SingleOrDefault(x => x.RecordID == id);
        }
    }
}
