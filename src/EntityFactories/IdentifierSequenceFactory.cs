/*
 * Hands out new, blank identifier-sequence entities. The generic base, built with the product
 * profile, serves the sequence itself, and two extra methods build fresh sequence-number and
 * account-identifier-sequence objects.
 */
using VALNEVIK.Huxley.Services.API.Entities;

using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.API.Configuration;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class IdentifierSequenceFactory : AggregateFactory<ISAPIIdentifierSequence, IdentifierSequence>, IIdentifierSequenceFactory
    {
        public IdentifierSequenceFactory(IProductProfile profile) : base(profile)
        {
        }
        
        /// <summary>
        /// Each call builds a new object; the as-cast gives null rather than throwing if the class
        /// does not implement the interface.
        /// </summary>
        public ISAPISequenceNumber GetNewSequenceNumber()
        {
            return new SequenceNumber() as ISAPISequenceNumber;
        }
        
        public ISAPIAccountIdentifierSequence GetNewAccountIdentifierSequence()
        {
            return new AccountIdentifierSequence() as ISAPIAccountIdentifierSequence;
        }
    }
}
