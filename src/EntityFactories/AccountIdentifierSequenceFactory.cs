/*
 * Creates account identifier sequence aggregates through the inherited generic factory, handing
 * the product profile to its base, and adds a method that returns a freshly constructed sequence
 * number.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class AccountIdentifierSequenceFactory : AggregateFactory<ISAPIAccountIdentifierSequence, AccountIdentifierSequence>, IAccountIdentifierSequenceFactory
    {
        public AccountIdentifierSequenceFactory(IProductProfile profile) : base(profile)
        {
        }

        /// <summary>
        /// Each call builds a separate new instance, so callers never share a sequence number
        /// object.
        /// </summary>
        public ISAPISequenceNumber GetNewSequenceNumber()
        {
            return new SequenceNumber();
        }
    }
}
