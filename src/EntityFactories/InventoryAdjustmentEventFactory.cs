/*
 * Builds inventory adjustment events and their lines, and duplicates an event together with its
 * lines. The static constructor registers the line and event interfaces against their concrete
 * classes with AggregateFactoryBase. DuplicateItem first lets the base copy the event, then
 * rebuilds each line through GetNewInventoryAdjustmentEventLine, so the copy holds new line
 * objects.
 */
using VALNEVIK.Huxley.Services.API.Entities;

using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class InventoryAdjustmentEventFactory : AggregateFactory<ISAPIInventoryAdjustmentEvent, InventoryAdjustmentEvent>, IInventoryAdjustmentEventFactory
    {
        public InventoryAdjustmentEventFactory(IProductProfile profile) : base(profile)
        {
        }
        
        /// <summary>
        /// Runs once, before the first instance or static member of this class is used, so these
        /// registrations exist only after the factory has been touched.
        /// </summary>
        static InventoryAdjustmentEventFactory()
        {
            AggregateFactoryBase.RegisterType(typeof(IInventoryAdjustmentEventLine), typeof(InventoryAdjustmentEventLine));
            AggregateFactoryBase.RegisterType(typeof(IInventoryAdjustmentEvent), typeof(InventoryAdjustmentEvent));
        }
        
        public ISAPIInventoryAdjustmentEventLine GetNewInventoryAdjustmentEventLine()
        {
            return new InventoryAdjustmentEventLine() as ISAPIInventoryAdjustmentEventLine;
        }
        
        
        public override ISAPIInventoryAdjustmentEvent DuplicateItem(ISAPIInventoryAdjustmentEvent other)
        {
            ISAPIInventoryAdjustmentEvent duplicate = base.DuplicateItem(other);
            
            // Walks the original's lines in order, reaching both events through as-casts to
            // IInventoryAdjustmentEvent; an original with no lines gets no lines added here.
            foreach (IInventoryAdjustmentEventLine line in (other as IInventoryAdjustmentEvent).Lines)
            {
                IInventoryAdjustmentEventLine duplicateLine = GetNewInventoryAdjustmentEventLine();
                // Value-type members are copied with the new line passed first and the source line
                // second, then the new line is appended to the duplicate's Lines.
                DataAccessLayer.Utilities.LinqEntityCopier.CopyValueTypes(duplicateLine, line);
                (duplicate as IInventoryAdjustmentEvent).Lines.Add(duplicateLine);
            }			
            return duplicate;
        }
    }
}
