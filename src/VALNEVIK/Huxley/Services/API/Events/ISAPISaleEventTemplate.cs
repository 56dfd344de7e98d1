/*
 * Sale event template joining the transfer event template bases with the public sale template,
 * adding settable address and comment strings.
 */
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.Events
{
    public interface ISAPISaleEventTemplate : ISAPIBaseTransferEventTemplate, ISaleEventTemplate, IBaseTransferEventTemplate
    {
        string Address { get; set; }

        string Comment { get; set; }
    }
}
