/*
 * Creates inventory transactions through the generic aggregate factory and puts a fixed
 * placeholder in each new item's transaction identifier.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class InventoryTransactionFactory
        : AggregateFactory<ISAPIInventoryTransaction, Entities.InventoryTransaction>, IInventoryTransactionFactory
    {
        public InventoryTransactionFactory(IProductProfile profile)
            : base(profile)
        {
        }

        /// <summary>
        /// Every new transaction carries the same placeholder text, so a caller that needs a
        /// meaningful identifier must overwrite it after this returns.
        /// </summary>
        public override ISAPIInventoryTransaction GetNewItem()
        {
            var retval = base.GetNewItem();

            // 13/03/2008 - Hack to keep the factory from bombing due to the databse design.
            retval.TransactionIdentifier = "TEMP - REMOVE FIELD FROM DATABASE - NOT REQUIRED";
            return retval;
        }
    }
}
