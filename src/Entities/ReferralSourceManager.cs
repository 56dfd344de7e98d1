/*
 * Looks up referral sources by RecordID and checks whether a description is already in use; both
 * query the base manager's Table.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class ReferralSourceManager : BusinessObjectManager<ISAPIReferralSource, ReferralSource>, IReferralSourceManager
    {
        public ReferralSourceManager(IUnitOfWork dataContext) : base(dataContext)
        {
        }
        public override ISAPIReferralSource GetItemById(int id)
        {
            return Table.SingleOrDefault(x => x.RecordID == id);
        }

        public bool DescriptionExists(string description)
        {
            // Null or empty input returns false before any query runs. Only the argument is
            // trimmed, so " Web " is searched as "Web" and a stored value with spaces would not
            // match.
            return string.IsNullOrEmpty(description) == false && Table.Where(c => c.Description == description.Trim()).Any();
        }
    }
}
