/*
 * Provides a sequence number repository that takes all its behaviour from the base repository and
 * only fetches its factory at construction.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
	internal class SequenceNumberRepository : Repository<ISAPISequenceNumber>, ISequenceNumberRepository
	{
		private ISequenceNumberFactory _factory;


		internal SequenceNumberRepository(IProductProfile profile) : base(profile)
		{
			// Throws InvalidCastException if the profile's factory is not a sequence number
			// factory.
			this._factory = (ISequenceNumberFactory) this.GetFactory();
		}


	}
}
