/*
 * Generic base for action repositories, restricting the entity to reference types that implement
 * IAction and adding nothing beyond the base Repository behaviour.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Entities;

using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.API.Entities.Events;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
	public class ActionRepository<T> : Repository<T>
        where T : class, IAction
	{
        /// <summary>
        /// Protected, so only derived repositories can construct it; the profile is handed straight
        /// to the base.
        /// </summary>
        protected ActionRepository(IProductProfile profile):base(profile)
        {
            
        }
    }
}
