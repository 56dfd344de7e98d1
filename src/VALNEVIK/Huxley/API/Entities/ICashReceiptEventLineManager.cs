/*
 * A line manager contract typed to ISAPICashReceiptEventLine, with no members of its own.
 */
using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ICashReceiptEventLineManager : IBusinessLineManager<ISAPICashReceiptEventLine>
    {
    }
}
