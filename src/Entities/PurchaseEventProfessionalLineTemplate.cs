/*
 * Defines the template counterpart of the professional line, tagged with type code 29, built
 * either bare, with lazy-loading services, or as a copy through Clone.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities {
    
    
    [System.Serializable()]
    public class PurchaseEventProfessionalLineTemplate : PurchaseEventFinancialLineTemplate, VALNEVIK.Huxley.Services.API.Templates.ISAPIPurchaseEventProfessionalLineTemplate {
        
        [System.NonSerialized()]
        public static int PurchaseEventProfessionalLineTemplate_TypeId = 29;
        
        public PurchaseEventProfessionalLineTemplate() : 
                base() {
            _Type = 29;
        }
        
        public PurchaseEventProfessionalLineTemplate(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : 
                this() {
            // The loader services are stored after this() has already set the type code, so both
            // constructors end with the same _Type.
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
        
        protected PurchaseEventProfessionalLineTemplate(PurchaseEventProfessionalLineTemplate other) : 
                this() {
            Copy(other);
        }
        
        public override VALNEVIK.Huxley.Services.API.Templates.ISAPIPurchaseEventLineTemplateBase Clone() {
            // Clone returns a new object filled by Copy rather than sharing this instance.
            return new PurchaseEventProfessionalLineTemplate(this);
        }
    }
}
