/*
 * Base for pay-bill lines that joins IBusinessObject and IAmountsLine without adding members.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface IPayBillEventLineBase : IBusinessObject, IAmountsLine
    {
    }
}
