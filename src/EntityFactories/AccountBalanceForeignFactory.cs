using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    /// <summary>
    /// A factory creating a <see cref="AccountBalanceForeign"/>.
    /// </summary>
    internal class AccountBalanceForeignFactory : AggregateFactory<ISAPIAccountBalanceForeign, AccountBalanceForeign>, IAccountBalanceForeignFactory
    {
        /// <summary>
        /// Initializes a new instance of the class.
        /// Associates it with information about the product.
        /// </summary>
        public AccountBalanceForeignFactory(IProductProfile profile)
            : base(profile)
        {
        }

        /// <summary>
        /// Registers this factory.
        /// </summary>
        static AccountBalanceForeignFactory()
        {
            // Runs once, before the first use of this type, and links the interface to its
            // concrete entity.
            RegisterType(typeof(IAccountBalanceForeign), typeof(AccountBalanceForeign));
        }
    }
}
