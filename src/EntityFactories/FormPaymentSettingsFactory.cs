using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Forms;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    /// <summary>
    /// The factory providing <seealso cref="VALNEVIK.Huxley.BusinessLayer.Entities.FormPaymentSettings"/>.
    /// </summary>
    internal class FormPaymentSettingsFactory : AggregateFactory<ISAPIFormPaymentSettings, FormPaymentSettings>, IFormPaymentSettingsFactory
    {
        /// <summary>
        /// Initializes a new instance of the class.
        /// Associates it with information about the product.
        /// </summary>
        public FormPaymentSettingsFactory(IProductProfile profile)
            : base(profile)
        {
        }

        /// <summary>
        /// Registers this factory.
        /// </summary>
        static FormPaymentSettingsFactory()
        {
            // Links the forms interface to its entity once, when the type is first used.
            RegisterType(typeof(IFormPaymentSettings), typeof(FormPaymentSettings));
        }
    }
}
