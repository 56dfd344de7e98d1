using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    /// <summary>
    /// Factory for roles; it relies entirely on the base aggregate factory for creating and copying
    /// records.
    /// </summary>
    internal class RoleFactory : AggregateFactory<ISAPIRole, Role>, IRoleFactory
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RoleFactory"/> class.
        /// </summary>
        /// <param name="prof">The prof.</param>
        public RoleFactory(IProductProfile prof) : base(prof)
        {
        }
    }

}
