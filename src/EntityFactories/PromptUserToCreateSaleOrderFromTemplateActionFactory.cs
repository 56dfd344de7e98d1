/*
 * Supplies the entity behind the prompt to create a sale order from a template. All creation is
 * left to the AggregateFactory base, which receives the product profile; this class only adds its
 * interface-to-class mapping.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class PromptUserToCreateSaleOrderFromTemplateActionFactory :
        AggregateFactory<ISAPIPromptUserToCreateSaleOrderFromTemplateAction, PromptUserToCreateSaleOrderFromTemplateAction>,
        IPromptUserToCreateSaleOrderFromTemplateActionFactory
    {
        public PromptUserToCreateSaleOrderFromTemplateActionFactory(IProductProfile profile) : base(profile)
        {
        }
        /// <summary>
        /// The runtime runs this once, before first use of the type, so
        /// IPromptUserToCreateSaleOrderFromTemplateAction resolves to its concrete class before any
        /// entity is requested.
        /// </summary>
        static PromptUserToCreateSaleOrderFromTemplateActionFactory()
        {
            RegisterType(typeof(IPromptUserToCreateSaleOrderFromTemplateAction), typeof(PromptUserToCreateSaleOrderFromTemplateAction));
        }
    }
}
