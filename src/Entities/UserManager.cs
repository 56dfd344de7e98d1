/*
 * Looks up users from the base manager's Table by record ID or by user name, giving null when
 * nothing matches.
 */
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.Entities;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class UserManager : BusinessObjectManager<ISAPIUser, User>, IUserManager
    {
        public UserManager(IUnitOfWork uow) : base(uow)
        {
        }

        public override ISAPIUser GetItemById(int id)
        {
            // SingleOrDefault throws if two records share this ID rather than returning either.
            return this.Table.SingleOrDefault(x => x.RecordID == id);
        }

        public ISAPIUser GetUserByUserName(string userName)
        {
            // Duplicate user names make SingleOrDefault throw instead of picking one.
            return this.Table.SingleOrDefault(u => u.UserName == userName);
        }
    }
}
