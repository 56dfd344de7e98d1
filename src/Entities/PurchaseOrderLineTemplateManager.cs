namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.Services.API.Templates;

    /// <summary>
    /// Represents a managers for a Purchase Order Line Template.
    /// </summary>
    public class PurchaseOrderLineTemplateManager : PurchaseOrderLineTemplateBaseManager<ISAPIPurchaseOrderLineTemplate, PurchaseOrderLineTemplate>, IPurchaseOrderLineTemplateManager
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseOrderLineTemplateManager"/> class.
        /// </summary>
        /// <param name="dc">Data base connection</param>
        public PurchaseOrderLineTemplateManager(IUnitOfWork dc)
            : base(dc)
        {
        }
    }
}
