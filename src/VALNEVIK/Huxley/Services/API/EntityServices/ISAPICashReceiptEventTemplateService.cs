using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Services.EventTemplates;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.Services.API.EntityServices
{
    /// <summary>
    /// The service layer's side of the receive money template service.
    /// </summary>
    public interface ISAPICashReceiptEventTemplateService : ICashReceiptEventTemplateService
    {
        /// <summary>
        /// The receive money templates that deposit into the undeposited funds account, i.e. those
        /// grouped with undeposited funds.
        /// </summary>
        IEnumerable<ISAPICashReceiptEventTemplate> GetGroupWithUndepositedFundsTemplates(IDataSession session);
    }
}
