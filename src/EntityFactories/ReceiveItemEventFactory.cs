/*
 * Creates receive-item events through the AggregateFactory base and hands out blank lines for
 * them. The static constructor registers the event interface and its line interface against their
 * concrete classes before the factory is first used.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class ReceiveItemEventFactory : AggregateFactory<ISAPIReceiveItemEvent, ReceiveItemEvent>, IReceiveItemEventFactory
    {
        public ReceiveItemEventFactory(IProductProfile profile) : base(profile)
        {
        }
        static ReceiveItemEventFactory()
        {
            RegisterType(typeof(IReceiveItemEvent), typeof(ReceiveItemEvent));
            RegisterType(typeof(IReceiveItemEventLine), typeof(ReceiveItemEventLine));
        }

        /// <summary>
        /// Returns a new line that is not attached to any event; nothing here adds it to an event's
        /// Lines.
        /// </summary>
        public IReceiveItemEventLine GetNewReceiveItemEventLine()
        {
            return new ReceiveItemEventLine();
        }
    }
}
