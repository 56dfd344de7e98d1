/*
 * Creates job entities through the generic aggregate factory and registers the job interface
 * against its concrete class when the type is first used.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class JobFactory : AggregateFactory<ISAPIJob, Entities.Job>, IJobFactory
    {
        public JobFactory(IProductProfile profile)
            : base(profile)
        {
        }

        static JobFactory()
        {
            RegisterType(typeof(IJob), typeof(Entities.Job));
        }
    }
}
