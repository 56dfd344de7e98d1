using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    /// <summary>
    /// Factory for getting repositories based on the type
    /// </summary>
    public interface IRepositoryFactory
    {
        /// <summary>
        /// Gets repository for a given type of item
        /// </summary>
        /// <typeparam name="T">
        /// The type assoiated to the repository to retrieve
        /// </typeparam>
        /// <returns>
        /// The repository associated to the specified type
        /// </returns>
        IRepository<T> GetRepository<T>() where T : IAggregateRoot;

        /// <summary>
        /// Gets all the support types of repositories (which match the SAPI interface type)
        /// for the factory
        /// </summary>
        IEnumerable<Type> SupportedTypes { get; }

        /// <summary>
        /// Gets a list of all repositories for the instance.
        /// NOTE: REPOSITORIES ARE CREATED BASED ON THEIR REQUIREMENTS ONLY.
        /// </summary>
        IEnumerable<IRepositoryBase> Repositories { get; }
    }
}
