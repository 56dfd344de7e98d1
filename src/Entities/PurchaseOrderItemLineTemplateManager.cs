namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.Services.API.Templates;

    /// <summary>
    /// Represents a managers for a Purchase Order Item Line Template.
    /// </summary>
    public class PurchaseOrderItemLineTemplateManager : PurchaseOrderLineTemplateBaseManager<ISAPIPurchaseOrderItemLineTemplate, PurchaseOrderItemLineTemplate>, IPurchaseOrderItemLineTemplateManager
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseOrderItemLineTemplateManager"/> class.
        /// </summary>
        /// <param name="dc">Data base connection</param>
        public PurchaseOrderItemLineTemplateManager(IUnitOfWork dc)
            : base(dc)
        {
        }
    }
}
