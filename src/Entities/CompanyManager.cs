/*
 * Gives access to company information, either by record id from the table or as a new CompanyInfo.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class CompanyManager : BusinessObjectManager<ISAPICompany, CompanyInfo>, ICompanyManager
    {
        public CompanyManager(IUnitOfWork dc) : base(dc) { }

        public override ISAPICompany GetItemById(int id)
        {
            return Table.SingleOrDefault(x => x.RecordID == id);
        }

        /// <summary>
        /// Builds a fresh CompanyInfo with its default constructor instead of reading the table, so
        /// its content depends on that constructor.
        /// </summary>
        public ISAPICompany GetItem()
        {
            return new CompanyInfo();
        }
    }
}
