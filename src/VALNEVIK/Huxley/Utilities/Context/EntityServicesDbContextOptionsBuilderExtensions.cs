using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.Utilities.Context
{
    public static class EntityServicesDbContextOptionsBuilderExtensions
    {
        /// <summary>
        /// Registers the entity services (<see cref="ILoadInvoker"/>) the data context hands to
        /// the entities it tracks.
        /// </summary>
        public static DbContextOptionsBuilder UseEntityServices(this DbContextOptionsBuilder optionsBuilder)
        {
            var extension = optionsBuilder.Options.FindExtension<EntityServicesOptionsExtension>() ?? new EntityServicesOptionsExtension();
            ((IDbContextOptionsBuilderInfrastructure)optionsBuilder).AddOrUpdateExtension(extension);
            return optionsBuilder;
        }
    }
}
