/*
 * Shared base for purchase event line templates, merging service-layer and API line contracts with
 * ICloneable over its own type; no members.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.Services.API.Templates
{
    public interface ISAPIPurchaseEventLineTemplateBase : ISAPIBusinessEventLineTemplate, IPurchaseEventLineTemplateBase, ICloneable<ISAPIPurchaseEventLineTemplateBase>
    {
    }
}
