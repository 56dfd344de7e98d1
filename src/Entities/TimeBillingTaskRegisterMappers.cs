/*
 * Converts time billing task register figures between the data entity and the value object. Units,
 * sales, cost of sales and month are copied in each direction, either into a new object or into an
 * existing entity.
 */
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.Utilities.General;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    internal static class TimeBillingTaskRegisterMappers
    {
        public static ITimeBillingTaskRegister CreateValueObject(this VALNEVIK.Huxley.BusinessLayer.Entities.TimeBillingTaskRegister dataEntity)
        {
            // The value object takes its four figures positionally in this order, so reordering
            // the arguments would silently swap same-typed values.
            return new TimeBillingTaskRegisterVO(dataEntity.Units, dataEntity.Sales, dataEntity.CostOfSales, dataEntity.Month);
        }

        public static VALNEVIK.Huxley.BusinessLayer.Entities.TimeBillingTaskRegister CreateDataEntity(this VALNEVIK.Huxley.API.ValueObjects.ITimeBillingTaskRegister valueObject)
        {
            // Builds a fresh entity holding only these four values; any other entity members keep
            // their defaults.
            return new VALNEVIK.Huxley.BusinessLayer.Entities.TimeBillingTaskRegister()
            {
                Units = valueObject.Units,
                Sales = valueObject.Sales,
                CostOfSales = valueObject.CostOfSales,
                Month = valueObject.Month
            };
        }

        /// <summary>
        /// Unlike CreateDataEntity, this overwrites an existing entity in place. Its identity and
        /// any fields outside these four are therefore kept. It is a plain static method, not an
        /// extension.
        /// </summary>
        public static void TransformValueObjectToDataEntity(VALNEVIK.Huxley.API.ValueObjects.ITimeBillingTaskRegister valueObject, VALNEVIK.Huxley.BusinessLayer.Entities.TimeBillingTaskRegister dataEntity)
        {
            dataEntity.Units = valueObject.Units;
            dataEntity.Sales = valueObject.Sales;
            dataEntity.CostOfSales = valueObject.CostOfSales;
            dataEntity.Month = valueObject.Month;
        }
    }
}
