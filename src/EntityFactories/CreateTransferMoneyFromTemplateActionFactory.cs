/*
 * Supplies create-transfer-money-from-template action entities by deriving from AggregateFactory,
 * and declares no creation members of its own. It only adds a one-time type registration and
 * forwards the product profile to the base constructor.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class CreateTransferMoneyFromTemplateActionFactory : AggregateFactory<ISAPICreateTransferMoneyFromTemplateAction, CreateTransferMoneyEventFromTemplateAction>, ICreateTransferMoneyFromTemplateActionFactory
    {
        /// <summary>
        /// C# runs a static constructor once, before the class is first used. This registration is
        /// therefore in place before any instance of the factory exists.
        /// </summary>
        static CreateTransferMoneyFromTemplateActionFactory()
        {
            // Pairs the public action interface with the concrete class this factory is typed to
            // produce.
            RegisterType(typeof(ICreateTransferMoneyFromTemplateAction), typeof(CreateTransferMoneyEventFromTemplateAction));
        }

        public CreateTransferMoneyFromTemplateActionFactory(IProductProfile profile)
            : base(profile)
        {
        }
    }
}
