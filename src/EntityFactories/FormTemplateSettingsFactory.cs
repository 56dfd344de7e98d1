/*
 * Creates form template settings entities using only inherited AggregateFactory behaviour. It
 * implements no factory interface of its own and registers no type pairing.
 */
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    /// <summary>
    /// The class has no access modifier, so it is internal by default.
    /// </summary>
    class FormTemplateSettingsFactory : AggregateFactory<ISAPIFormTemplateSettings, FormTemplateSettings>
    {
        public FormTemplateSettingsFactory(Huxley.API.Configuration.IProductProfile profile) : base(profile) {}
    }
}
