/*
 * Purchase freight line that joins the business event line, the service purchase line base and the
 * freight line contracts.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPIPurchaseEventFreightLine : IBusinessEventLine, ISAPIPurchaseEventLineBase, IPurchaseEventFreightLine
    {
    }
}
