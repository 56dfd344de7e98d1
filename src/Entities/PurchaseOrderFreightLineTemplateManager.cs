namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.Services.API.Templates;

    /// <summary>
    /// Represents a managers for a Purchase Order Freight Line Template.
    /// </summary>
    public class PurchaseOrderFreightLineTemplateManager : PurchaseOrderLineTemplateBaseManager<ISAPIPurchaseOrderFreightLineTemplate, PurchaseOrderFreightLineTemplate>, IPurchaseOrderFreightLineTemplateManager
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseOrderFreightLineTemplateManager"/> class.
        /// </summary>
        /// <param name="dc">Data base connection</param>
        public PurchaseOrderFreightLineTemplateManager(IUnitOfWork dc)
            : base(dc)
        {
        }
    }
}
