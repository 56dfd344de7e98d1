/*
 * A sale return settlement event whose only added operation is Reverse.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISettleSaleReturnEvent : IBusinessObject
    {
        void Reverse();
    }
}
