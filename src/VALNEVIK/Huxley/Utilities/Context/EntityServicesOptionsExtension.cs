using System.Collections.Generic;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace VALNEVIK.Huxley.Utilities.Context
{
    /// <summary>
    /// Adds the entity services that are not EF Core's own (<see cref="ILoadInvoker"/>) to the
    /// context's internal service provider, where the context resolves them with GetService, and
    /// lets EF Core pass them to the entity constructors that take them
    /// (<c>Entity(ILazyLoader, ILoadInvoker)</c>) when it materializes entities.
    /// </summary>
    public class EntityServicesOptionsExtension : IDbContextOptionsExtension
    {
        private DbContextOptionsExtensionInfo _info;

        public DbContextOptionsExtensionInfo Info => _info ?? (_info = new ExtensionInfo(this));

        public void ApplyServices(IServiceCollection services)
        {
            services.TryAddScoped<ILoadInvoker, LoadInvoker>();
            services.AddSingleton<IParameterBindingFactory>(new ServiceParameterBindingFactory(typeof(ILoadInvoker)));
        }

        public void Validate(IDbContextOptions options)
        {
        }

        private sealed class ExtensionInfo : DbContextOptionsExtensionInfo
        {
            public ExtensionInfo(IDbContextOptionsExtension extension) : base(extension)
            {
            }

            public override bool IsDatabaseProvider => false;

            public override string LogFragment => "using entity services ";

            public override int GetServiceProviderHashCode() => 0;

            public override bool ShouldUseSameServiceProvider(DbContextOptionsExtensionInfo other) => other is ExtensionInfo;

            public override void PopulateDebugInfo(IDictionary<string, string> debugInfo)
            {
                debugInfo["VALNEVIK:EntityServices"] = "1";
            }
        }
    }
}
