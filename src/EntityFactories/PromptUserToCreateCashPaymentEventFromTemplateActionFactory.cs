/*
 * Provides the action entity that prompts for a cash payment event from a template, through the
 * generic aggregate factory. Create and duplicate come unchanged from the base.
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
    internal class PromptUserToCreateCashPaymentEventFromTemplateActionFactory : AggregateFactory<ISAPIPromptUserToCreateCashPaymentEventFromTemplateAction, PromptUserToCreateCashPaymentEventFromTemplateAction>, IPromptUserToCreateCashPaymentEventFromTemplateActionFactory
    {
        public PromptUserToCreateCashPaymentEventFromTemplateActionFactory(IProductProfile profile) : base(profile)
        {
        }

        /// <summary>
        /// Registers the action interface against its concrete class with AggregateFactoryBase;
        /// this runs once, when the class is first used.
        /// </summary>
        static PromptUserToCreateCashPaymentEventFromTemplateActionFactory()
        {
            AggregateFactoryBase.RegisterType(typeof (IPromptUserToCreateCashPaymentEventFromTemplateAction), typeof (PromptUserToCreateCashPaymentEventFromTemplateAction));
        }
    }
}
