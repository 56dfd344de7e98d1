/*
 * Looks up locations by record id or by their Identifier string, and gives subclasses a count of
 * all locations.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class LocationManager : BusinessObjectManager<ISAPILocation, Location>, ILocationManager
    {
        public LocationManager(IUnitOfWork dataContext) : base(dataContext) { }

        public override ISAPILocation GetItemById(int id)
        {
            return Table.SingleOrDefault(x => x.RecordID == id);
        }

        protected int LocationCount
        {
            // Counts the table again on every access, because no value is kept.
            get { return Table.Count(); }
        }

        public ISAPILocation GetLocationByIdentifier(string locationId)
        {
            // Both the query filter and the in-memory repeat use Equals. Two locations sharing an
            // Identifier make SingleOrDefault throw, and no match gives null.
            return Table.Where(l => l.Identifier.Equals(locationId)).ToList()
                .Where(l => l.Identifier.Equals(locationId))
                .SingleOrDefault();
        }

    }
}
