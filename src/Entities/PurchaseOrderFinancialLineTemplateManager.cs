namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.Services.API.Templates;

    /// <summary>
    /// Represents a managers for a Purchase Order Financial Line Template.
    /// </summary>
    public class PurchaseOrderFinancialLineTemplateManager : PurchaseOrderLineTemplateBaseManager<ISAPIPurchaseOrderFinancialLineTemplate, PurchaseOrderFinancialLineTemplate>, IPurchaseOrderFinancialLineTemplateManager
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseOrderFinancialLineTemplateManager"/> class.
        /// </summary>
        /// <param name="dc">Data base connection</param>
        public PurchaseOrderFinancialLineTemplateManager(IUnitOfWork dc)
            : base(dc)
        {
        }
    }
}
