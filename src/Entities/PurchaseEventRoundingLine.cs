/*
 * Defines a purchase-event financial line tagged with type code 31 that adds nothing beyond the
 * base line except this code and the choice of lazy-loading services at construction.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities {
    
    
    [System.Serializable()]
    public class PurchaseEventRoundingLine : PurchaseEventFinancialLine {
        
        [System.NonSerialized()]
        public static int PurchaseEventRoundingLine_TypeId = 31;
        
        public PurchaseEventRoundingLine() : 
                base() {
            _Type = 31;
        }
        
        public PurchaseEventRoundingLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : 
                this() {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
    }
}
