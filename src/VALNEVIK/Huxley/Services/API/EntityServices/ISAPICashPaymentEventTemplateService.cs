using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Services.EventTemplates;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.Services.API.EntityServices
{
    /// <summary>
    /// The service layer's side of the spend money template service.
    /// </summary>
    public interface ISAPICashPaymentEventTemplateService : ICashPaymentEventTemplateService
    {
        /// <summary>
        /// The spend money templates that pay from the electronic payments (clearing) account,
        /// i.e. those grouped with electronic payments.
        /// </summary>
        IEnumerable<ISAPICashPaymentEventTemplate> GetGroupWithElectronicPaymentTemplates(IDataSession session);
    }
}
