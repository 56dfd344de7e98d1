/*
 * Supplies the entity behind the prompt to create a sale event from a template. All creation is
 * left to the AggregateFactory base, which receives the product profile from the constructor; this
 * class only adds its interface-to-class mapping.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class PromptUserToCreateSaleEventFromTemplateActionFactory :
        AggregateFactory<ISAPIPromptUserToCreateSaleEventFromTemplateAction, PromptUserToCreateSaleEventFromTemplateAction>,
        IPromptUserToCreateSaleEventFromTemplateActionFactory
    {
        public PromptUserToCreateSaleEventFromTemplateActionFactory(IProductProfile profile) : base(profile)
        {
        }
        /// <summary>
        /// The runtime runs a static constructor once, before the first instance or static member
        /// is used, so the mapping exists before any entity is requested.
        /// </summary>
        static PromptUserToCreateSaleEventFromTemplateActionFactory()
        {
            RegisterType(typeof(IPromptUserToCreateSaleEventFromTemplateAction), typeof(PromptUserToCreateSaleEventFromTemplateAction));
        }
    }
}
