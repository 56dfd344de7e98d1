using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    /// <summary>
    /// Provides data access functionality for SuperannuationFund.
    /// </summary>
    public class SuperannuationFundRepository : Repository<ISAPISuperannuationFund>, ISuperannuationFundRepository
    {
        #region **** Constructors and Destructors ****

        /// <summary>
        /// Initializes a new instance of the <see cref="SuperannuationFundRepository"/> class.
        /// </summary>
        /// <param name="profile">The application profile.</param>
        internal SuperannuationFundRepository(IProductProfile profile)
            : base(profile)
        {
        }

        #endregion

        #region **** Methods ****

        /// <summary>
        /// Gets the superannuation fund by the fund name.
        /// </summary>
        public ISuperannuationFund GetSuperannuationFundByName(IDataSession dataSession, string fundName)
        {
            var peerSession = dataSession as IUnitOfWork;
            // This matches the description with Equals against the given name. It returns the
            // first match if several funds share a name, and null if none does.
            return peerSession.GetTable<SuperannuationFund>().FirstOrDefault(@_ => @_.Description.Equals(fundName));
        }

        /// <summary>
        /// The new item is only flagged as a system fund in memory. Nothing is saved here.
        /// </summary>
        public ISAPISuperannuationFund GetNewSystemItem()
        {
            var superFund = GetNewItem();
            superFund.IsSystem = true;
            return superFund;
        }

        #endregion
    }
}
