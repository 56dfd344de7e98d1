/*
 * Builds BusinessEventLifeTimeEvent entities through the shared AggregateFactory base, which
 * receives the product profile from the constructor; the static constructor maps the
 * IBusinessEventLifeTimeEvent interface to the concrete class once, before this factory type is
 * first used.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    /// <summary>
    /// Entity factory for BusinessEventLifeTimeEvent class.
    /// </summary>
    internal class BusinessEventLifeTimeEventFactory : AggregateFactory<ISAPIBusinessEventLifeTimeEvent, BusinessEventLifeTimeEvent>,
        IBusinessEventLifeTimeEventFactory
	{
	   static BusinessEventLifeTimeEventFactory()
       {
          RegisterType(typeof(IBusinessEventLifeTimeEvent), typeof(BusinessEventLifeTimeEvent));
       }

        public BusinessEventLifeTimeEventFactory(IProductProfile profile)
            : base(profile)
        {
        }
    }
}
