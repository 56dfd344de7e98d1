/*
 * Defines a purchase-event financial line tagged with type code 42 that hooks its own
 * property-change handler when built, and can be duplicated through Clone or filled from dynamic
 * event data plus a tax transaction.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities {
    
    
    [System.Serializable()]
    public class PurchaseEventProfessionalLine : PurchaseEventFinancialLine, VALNEVIK.Huxley.Services.API.Entities.ISAPIPurchaseEventProfessionalLine {
        
        [System.NonSerialized()]
        public static int PurchaseEventProfessionalLine_TypeId = 42;
        
        private void OnCreated() {
	        // The other two constructors chain to the parameterless one, so this subscription
	        // happens once per instance, clones and lazily loaded instances included.
	        PropertyChanged += OnPropertyChangedEvent;
        }
        
        public PurchaseEventProfessionalLine() : 
                base() {
            _Type = 42;
            OnCreated();
        }
        
        public PurchaseEventProfessionalLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : 
                this() {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
        
        protected PurchaseEventProfessionalLine(PurchaseEventProfessionalLine other) : 
                this() {
            // Copy runs after the parameterless constructor, so the copied values land on top of
            // the defaults set there.
            Copy(other);
        }
        
        public override VALNEVIK.Huxley.Services.API.Entities.ISAPIPurchaseEventLineBase Clone() {
            return new PurchaseEventProfessionalLine(this);
        }
        
        internal static PurchaseEventProfessionalLine CreateFromDynamic(dynamic businessEventLine, TaxTransaction taxTransaction) {
            var line = new PurchaseEventProfessionalLine();
            PurchaseEventFinancialLine.CreateFromDynamic(line, businessEventLine, taxTransaction);
            return line;
        }
    }
}
