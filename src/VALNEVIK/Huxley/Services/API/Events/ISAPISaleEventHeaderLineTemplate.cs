/*
 * Sale header line template built on the plain line template base rather than the financial one.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.Services.API.Events
{
    public interface ISAPISaleEventHeaderLineTemplate : ISAPISaleEventLineTemplateBase, IBusinessEventLineTemplate
    {
    }
}
