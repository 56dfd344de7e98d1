/*
 * Creates job cache entities and registers the public job cache interface once. Parameterless
 * creation calls the JobCache constructor directly, while duplication is overridden only to
 * forward to the base.
 */
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	internal class JobCacheFactory : AggregateFactory<ISAPIJobCache, JobCache>, IJobCacheFactory
	{
		static JobCacheFactory()
		{
			AggregateFactoryBase.RegisterType(typeof(Huxley.API.Entities.IJobCache), typeof(JobCache));
		}

		#region Constructor

		public JobCacheFactory(Huxley.API.Configuration.IProductProfile profile) : base(profile) { }

		#endregion // Constructor

        /// <summary>
        /// Builds a cache with no job key set here, unlike CategoryCacheFactory, which takes its
        /// key at construction.
        /// </summary>
        public override ISAPIJobCache GetNewItem()
        {
            return new JobCache();
        }

        /// <summary>
        /// Forwards to AggregateFactory.DuplicateItem unchanged.
        /// </summary>
        public override ISAPIJobCache DuplicateItem(ISAPIJobCache original)
        {
           return base.DuplicateItem(original);
        }
	}
}
