/*
 * Carries one settable Guid file key id and extends nothing.
 */
using System;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPIFileKeyData
    {
        Guid FileKeyId { get; set; }
    }
}
