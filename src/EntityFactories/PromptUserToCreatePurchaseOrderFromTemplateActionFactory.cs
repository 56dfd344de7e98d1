/*
 * Provides the action entity that prompts for a purchase order from a template, with create and
 * duplicate left to the generic aggregate factory.
 */
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class PromptUserToCreatePurchaseOrderFromTemplateActionFactory : AggregateFactory<ISAPIPromptUserToCreatePurchaseOrderFromTemplateAction, PromptUserToCreatePurchaseOrderFromTemplateAction>, IPromptUserToCreatePurchaseOrderFromTemplateActionFactory
    {
        public PromptUserToCreatePurchaseOrderFromTemplateActionFactory(IProductProfile profile) : base(profile)
        {
        }

        /// <summary>
        /// Runs once, on first use of this class, and registers the action interface against its
        /// concrete class with AggregateFactoryBase.
        /// </summary>
        static PromptUserToCreatePurchaseOrderFromTemplateActionFactory()
        {
            AggregateFactoryBase.RegisterType(typeof (IPromptUserToCreatePurchaseOrderFromTemplateAction), typeof (PromptUserToCreatePurchaseOrderFromTemplateAction));
        }
    }
}
