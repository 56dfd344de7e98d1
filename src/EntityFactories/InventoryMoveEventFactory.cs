/*
 * Builds inventory move events and their lines, duplicates an event with its lines, and stamps new
 * events with a transaction identifier. The static constructor registers the line and event
 * interfaces with AggregateFactoryBase. DuplicateItem copies the event through the base and then
 * adds a freshly built copy of each original line, while GetNewItem lets the base create the event
 * before setting its identifier.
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
    internal class InventoryMoveEventFactory : AggregateFactory<ISAPIInventoryMoveEvent, InventoryMoveEvent>, IInventoryMoveEventFactory
    {
        public InventoryMoveEventFactory(IProductProfile profile) : base(profile)
        {
        }
        
        /// <summary>
        /// Static constructor: it runs once, on first use of this class, and only from then on are
        /// these two pairs registered.
        /// </summary>
        static InventoryMoveEventFactory()
        {
            AggregateFactoryBase.RegisterType(typeof(IInventoryMoveEventLine), typeof(InventoryMoveEventLine));
            AggregateFactoryBase.RegisterType(typeof(IInventoryMoveEvent), typeof(InventoryMoveEvent));
        }
        
        public IInventoryMoveEventLine GetNewInventoryMoveEventLine()
        {
            return new InventoryMoveEventLine() as IInventoryMoveEventLine;
        }
        
        
        public override ISAPIInventoryMoveEvent DuplicateItem(ISAPIInventoryMoveEvent other)
        {
            ISAPIInventoryMoveEvent duplicate = base.DuplicateItem(other);
            
            // Each original line, taken in order through an as-cast of the event, becomes a new
            // line on the copy; an event without lines adds none.
            foreach (IInventoryMoveEventLine line in (other as IInventoryMoveEvent).Lines)
            {
                IInventoryMoveEventLine duplicateLine = GetNewInventoryMoveEventLine();
                // Only value-type members reach the new line, which is passed first, with the
                // source line second.
                DataAccessLayer.Utilities.LinqEntityCopier.CopyValueTypes(duplicateLine, line);
                (duplicate as IInventoryMoveEvent).Lines.Add(duplicateLine);
            }			
            return duplicate;
        }
        
        public override ISAPIInventoryMoveEvent GetNewItem()
        {
            // The base creates the event; a cast to the concrete InventoryMoveEvent then sets
            // TransactionIdentifier to "MoveItem", so each event made by this method starts with
            // that value.
            ISAPIInventoryMoveEvent inv = base.GetNewItem();
            (inv as InventoryMoveEvent).TransactionIdentifier = "MoveItem";
return inv;
        }
    }
}
