/*
 * Sale event financial line with a settable tax base price flag.
 */
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISAPISaleEventFinancialLine : ISAPISaleEventLineBase, IBusinessEventLine
    {
        bool IsTaxBasePrice { get; set; }
    }
}
