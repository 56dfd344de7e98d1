/*
 * Purchase header line that joins the service purchase line base, the business event line and the
 * header line contracts.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPIPurchaseEventHeaderLine : ISAPIPurchaseEventLineBase, IBusinessEventLine, IPurchaseEventHeaderLine
    {
    }
}
