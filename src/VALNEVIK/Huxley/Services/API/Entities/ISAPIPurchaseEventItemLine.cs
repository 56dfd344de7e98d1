/*
 * Purchase item line that joins the business event line, item line, voucher item line and purchase
 * item line contracts on the service line base. It adds an optional account id.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPIPurchaseEventItemLine : IBusinessEventLine, IItemLine, ISAPIPurchaseEventLineBase, IVoucherItemLine, IPurchaseEventItemLine
    {
        int? AccountId { get; set; }
    }
}
