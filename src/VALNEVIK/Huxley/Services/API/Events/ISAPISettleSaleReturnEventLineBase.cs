/*
 * Settle sale return line base with ICloneable typed to itself, a CreateDuplicate returning this
 * interface and a parameterless Reverse.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.Events
{
    public interface ISAPISettleSaleReturnEventLineBase : ISettleSaleReturnEventLineBase, ICloneable<ISAPISettleSaleReturnEventLineBase>
    {
        ISAPISettleSaleReturnEventLineBase CreateDuplicate();
        void Reverse();
    }
}
