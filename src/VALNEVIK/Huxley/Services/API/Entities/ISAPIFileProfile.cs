/*
 * Pairs settable ISAPIFileKeyData with a settable IProductProfile.
 */
using VALNEVIK.Huxley.API.Configuration;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPIFileProfile
    {
        ISAPIFileKeyData FileKeyData { get; set; }
        IProductProfile ProductProfile { get; set; }
    }
}
