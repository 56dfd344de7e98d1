/*
 * Provides the action entity that prompts for a cash receipt event from a template, using the
 * generic aggregate factory for create and duplicate without changes.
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
    internal class PromptUserToCreateCashReceiptEventFromTemplateActionFactory : AggregateFactory<ISAPIPromptUserToCreateCashReceiptEventFromTemplateAction, PromptUserToCreateCashReceiptEventFromTemplateAction>, IPromptUserToCreateCashReceiptEventFromTemplateActionFactory
    {
        public PromptUserToCreateCashReceiptEventFromTemplateActionFactory(IProductProfile profile) : base(profile)
        {
        }

        /// <summary>
        /// Runs once, on first use of this class, pairing the action interface with its concrete
        /// class in AggregateFactoryBase.
        /// </summary>
        static PromptUserToCreateCashReceiptEventFromTemplateActionFactory()
        {
            AggregateFactoryBase.RegisterType(typeof (IPromptUserToCreateCashReceiptEventFromTemplateAction), typeof (PromptUserToCreateCashReceiptEventFromTemplateAction));
        }
    }
}
