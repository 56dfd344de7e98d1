/*
 * An ISAPICard that is also an ICustomer and is cloneable as ISAPICustomer.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Processors;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPICustomer : ICloneable<ISAPICustomer>, ICustomer, ISAPICard
    {
    }
}
