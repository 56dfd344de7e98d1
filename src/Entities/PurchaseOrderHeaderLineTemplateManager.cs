namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.Services.API.Templates;

    /// <summary>
    /// Represents a managers for a Purchase Order Header Line Template.
    /// </summary>
    public class PurchaseOrderHeaderLineTemplateManager : PurchaseOrderLineTemplateBaseManager<ISAPIPurchaseOrderHeaderLineTemplate, PurchaseOrderHeaderLineTemplate>, IPurchaseOrderHeaderLineTemplateManager
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseOrderHeaderLineTemplateManager"/> class.
        /// </summary>
        /// <param name="dc">Data base connection</param>
        public PurchaseOrderHeaderLineTemplateManager(IUnitOfWork dc)
            : base(dc)
        {
        }
    }
}
