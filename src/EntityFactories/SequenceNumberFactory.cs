/*
 * Creates sequence-number entities solely through the AggregateFactory base. It has no static
 * constructor, so it registers no interface mappings of its own.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class SequenceNumberFactory : AggregateFactory<ISAPISequenceNumber, SequenceNumber>, ISequenceNumberFactory
    {
        public SequenceNumberFactory(IProductProfile profile) : base(profile)
        {
        }
    }
}
