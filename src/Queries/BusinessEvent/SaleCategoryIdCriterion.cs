/*
 * Category id criteria for nine event types: sale, purchase, general accounting, cash payment,
 * cash receipt, build item, receive item, inventory adjustment and employee payment. Each stores
 * an exact CategoryId equality as its expression and implements the criterion interface of its own
 * event type, so it can only be added to that type's query.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEvent
{
    using System.Linq.Expressions;
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.Services.API.Queries.BusinessEvent;

    public class SaleCategoryIdCriterion : InvocationCriterion<SaleEvent>, ISaleEventCriterion
    {
        public SaleCategoryIdCriterion(int id)
        {
            // Example: id 3 keeps only sales in category 3; a sale in any other category is
            // excluded.
            _expression = c => c.CategoryId == id;
        }
    }

    public class PurchaseCategoryIdCriterion : InvocationCriterion<PurchaseEvent>, IPurchaseEventCriterion
    {
        public PurchaseCategoryIdCriterion(int id)
        {
            _expression = c => c.CategoryId == id;
        }
    }

    /// <summary>
    /// Targets GeneralAccountingEvent through IGeneralAccountingEventCriterion, so it fits only
    /// queries that accept that interface.
    /// </summary>
    public class GeneralAccountingCategoryIdCriterion : InvocationCriterion<GeneralAccountingEvent>, IGeneralAccountingEventCriterion
    {
        public GeneralAccountingCategoryIdCriterion(int id)
        {
            _expression = c => c.CategoryId == id;
        }
    }

    /// <summary>
    /// Fits CashPaymentEventQuery because it implements ICashPaymentEventCriterion.
    /// </summary>
    public class CashPaymentCategoryIdCriterion : InvocationCriterion<CashPaymentEvent>, ICashPaymentEventCriterion
    {
        public CashPaymentCategoryIdCriterion(int id)
        {
            _expression = c => c.CategoryId == id;
        }
    }

    /// <summary>
    /// Fits CashReceiptEventQuery because it implements ICashReceiptEventCriterion.
    /// </summary>
    public class CashReceiptCategoryIdCriterion : InvocationCriterion<CashReceiptEvent>, ICashReceiptEventCriterion
    {
        public CashReceiptCategoryIdCriterion(int id)
        {
            _expression = c => c.CategoryId == id;
        }
    }

    /// <summary>
    /// Fits BuildItemEventQuery because it implements IBuildItemEventCriterion.
    /// </summary>
    public class BuildItemCategoryIdCriterion : InvocationCriterion<BuildItemEvent>, IBuildItemEventCriterion
    {
        public BuildItemCategoryIdCriterion(int id)
        {
            _expression = c => c.CategoryId == id;
        }
    }

    /// <summary>
    /// Fits ReceiveItemEventQuery because it implements IReceiveItemEventCriterion.
    /// </summary>
    public class ReceiveItemCategoryIdCriterion : InvocationCriterion<ReceiveItemEvent>, IReceiveItemEventCriterion
    {
        public ReceiveItemCategoryIdCriterion(int id)
        {
            _expression = c => c.CategoryId == id;
        }
    }

    /// <summary>
    /// Fits InventoryAdjustmentEventQuery because it implements IInventoryAdjustmentEventCriterion.
    /// </summary>
    public class InventoryAdjustmentCategoryIdCriterion : InvocationCriterion<InventoryAdjustmentEvent>, IInventoryAdjustmentEventCriterion
    {
        public InventoryAdjustmentCategoryIdCriterion(int id)
        {
            _expression = c => c.CategoryId == id;
        }
    }

    /// <summary>
    /// Unlike the others here, its interface comes from the BusinessEventTemplate query namespace
    /// rather than BusinessEvent.
    /// </summary>
    public class EmployeePaymentEventCategoryIdCriterion : InvocationCriterion<EmployeePaymentEvent>, Services.API.Queries.BusinessEventTemplate.IEmployeePaymentEventCriterion
    {
        public EmployeePaymentEventCategoryIdCriterion(int id)
        {
            _expression = c => c.CategoryId == id;
        }
    }
}
