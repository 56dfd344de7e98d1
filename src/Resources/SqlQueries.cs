/*
 * Serves the SqlQueries set of embedded SQL statements the same way SqlEmbeddedQueries does. Init
 * maps the connection's runtime class name to a DatabaseType. The private constructor hands that
 * type and the set name to BaseSqlQueries. Each property forwards one literal key to
 * GetSqlFromResourceFile. The base class gets the resource name prefix from
 * GetResourceFileBaseName and asks GetDefaultDatabaseType when it needs a default. The keys span
 * many entities, and a number of them are marked Obsolete.
 */
using System.Data.Common;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Resources
{
    internal class SqlQueries : BaseSqlQueries
    {
        /// <summary>
        /// Private constructor. Within these two classes, the fixed set name "SqlQueries" is the
        /// only input that differs from SqlEmbeddedQueries, which shares the same prefix, default
        /// and Init logic.
        /// </summary>
        private SqlQueries(DatabaseType databaseType)
            : base(databaseType, "SqlQueries")
        {
        }

        public static SqlQueries Init(DbConnection connection)
        {
            // Uses Type.Name, the class name without namespace. A null connection throws before
            // the base class sees it. Every call returns a new instance, and this class holds no
            // state shared between calls.
            return new SqlQueries(GetTypeByConnectionName(connection.GetType().Name));
        }

        protected override string GetResourceFileBaseName(string resourceName)
        {
            // Same fixed prefix as SqlEmbeddedQueries; changing it here alters only this class's
            // lookups.
            return string.Format("VALNEVIK.Huxley.BusinessLayer.Resources.{0}", resourceName);
        }

        protected override DatabaseType GetDefaultDatabaseType()
        {
            // Unconditionally SQLServer; the DatabaseType chosen in Init is not consulted here.
            return DatabaseType.SQLServer;
        }

        /// <summary>
        /// Every property reads through GetSqlFromResourceFile on each access, with no field in
        /// this class holding the text. The literal key is identical to the property name.
        /// </summary>
        public string BusinessEvent_SelectByRecordId
        {
            get
            {
                return GetSqlFromResourceFile("BusinessEvent_SelectByRecordId");
            }
        }

        /// <summary>
        /// A separate entry from BusinessEvent_SelectByRecordId; the three BusinessEvent keys are
        /// each resolved independently.
        /// </summary>
        public string BusinessEvent_SelectExistsRecordId
        {
            get
            {
                return GetSqlFromResourceFile("BusinessEvent_SelectExistsRecordId");
            }
        }

        public string BusinessEvent_SelectTypeByRecordId
        {
            get
            {
                return GetSqlFromResourceFile("BusinessEvent_SelectTypeByRecordId");
            }
        }

        public string CashPaymentEvent_SelectById
        {
            get
            {
                return GetSqlFromResourceFile("CashPaymentEvent_SelectById");
            }
        }

        public string Category_SelectById
        {
            get
            {
                return GetSqlFromResourceFile("Category_SelectById");
            }
        }

        public string DraftSaleEvent_SelectById
        {
            get
            {
                return GetSqlFromResourceFile("DraftSaleEvent_SelectById");
            }
        }

        public string DraftEntityLine_SelectById
        {
            get
            {
                return GetSqlFromResourceFile("DraftEntityLine_SelectById");
            }
        }

        public string DraftEntityProperty_SelectById
        {
            get
            {
                return GetSqlFromResourceFile("DraftEntityProperty_SelectById");
            }
        }

        public string SaleEventLine_SelectById
        {
            get
            {
                return GetSqlFromResourceFile("SaleEventLine_SelectById");
            }
        }

        /// <summary>
        /// SaleEvent_SelectCountByDescription and its _ButNot variant are two distinct keys. The
        /// suffix is part of the lookup string, not a parameter.
        /// </summary>
        public string SaleEvent_SelectCountByDescription
        {
            get
            {
                return GetSqlFromResourceFile("SaleEvent_SelectCountByDescription");
            }
        }

        public string SaleEvent_SelectCountByDescription_ButNot
        {
            get
            {
                return GetSqlFromResourceFile("SaleEvent_SelectCountByDescription_ButNot");
            }
        }

        public string SaleEvent_SelectById
        {
            get
            {
                return GetSqlFromResourceFile("SaleEvent_SelectById");
            }
        }

        public string PurchaseEvent_SelectById
        {
            get
            {
                return GetSqlFromResourceFile("PurchaseEvent_SelectById");
            }
        }

        /// <summary>
        /// Obsolete with no message and no error flag, so any use compiles with warning CS0618 and
        /// still returns the statement at run time.
        /// </summary>
        [System.Obsolete]
        public string TaxTransactionComponent_SelectAll
        {
            get
            {
                return GetSqlFromResourceFile("TaxTransactionComponent_SelectAll");
            }
        }

        /// <summary>
        /// Also obsolete; a build that treats warnings as errors fails on any reference to it.
        /// </summary>
        [System.Obsolete]
        public string TaxTransaction_SelectAll
        {
            get
            {
                return GetSqlFromResourceFile("TaxTransaction_SelectAll");
            }
        }

        public string WagesPayrollCategory_SelectById
        {
            get
            {
                return GetSqlFromResourceFile("WagesPayrollCategory_SelectById");
            }
        }

        /// <summary>
        /// The _Child suffix makes this a different key from WagesPayrollCategory_SelectById above;
        /// each resolves on its own.
        /// </summary>
        public string WagesPayrollCategory_SelectById_Child
        {
            get
            {
                return GetSqlFromResourceFile("WagesPayrollCategory_SelectById_Child");
            }
        }

        public string WagesPayrollCategory_ItemExists
        {
            get
            {
                return GetSqlFromResourceFile("WagesPayrollCategory_ItemExists");
            }
        }

        public string EventProperty_SelectById
        {
            get
            {
                return GetSqlFromResourceFile("EventProperty_SelectById");
            }
        }

        public string CashReceiptEvent_SelectById
        {
            get
            {
                return GetSqlFromResourceFile("CashReceiptEvent_SelectById");
            }
        }

        /// <summary>
        /// Account_SelectAllItems, Account_SelectById and Account_ItemExists are all marked
        /// Obsolete, so every Account key in this class raises CS0618 when referenced.
        /// </summary>
        [System.Obsolete]
        public string Account_SelectAllItems
        {
            get
            {
                return GetSqlFromResourceFile("Account_SelectAllItems");
            }
        }

        [System.Obsolete]
        public string Account_SelectById
        {
            get
            {
                return GetSqlFromResourceFile("Account_SelectById");
            }
        }

        [System.Obsolete]
        public string Account_ItemExists
        {
            get
            {
                return GetSqlFromResourceFile("Account_ItemExists");
            }
        }

        /// <summary>
        /// The Card keys from here through Card_CardTagMappingSelect are all Obsolete. The
        /// exception is PaymentDetails_SelectById, which sits among them without the attribute and
        /// compiles without warning.
        /// </summary>
        [System.Obsolete]
        public string Card_SelectById
        {
            get
            {
                return GetSqlFromResourceFile("Card_SelectById");
            }
        }

        [System.Obsolete]
        public string Card_CardAddressSelect
        {
            get
            {
                return GetSqlFromResourceFile("Card_CardAddressSelect");
            }
        }

        [System.Obsolete]
        public string Card_CustomFieldValueSelect
        {
            get
            {
                return GetSqlFromResourceFile("Card_CustomFieldValueSelect");
            }
        }

        [System.Obsolete]
        public string Card_ContactLogSelect
        {
            get
            {
                return GetSqlFromResourceFile("Card_ContactLogSelect");
            }
        }

        public string PaymentDetails_SelectById
        {
            get
            {
                return GetSqlFromResourceFile("PaymentDetails_SelectById");
            }
        }

        [System.Obsolete]
        public string Card_CustomerSellingDetailsSelect
        {
            get
            {
                return GetSqlFromResourceFile("Card_CustomerSellingDetailsSelect");
            }
        }

        [System.Obsolete]
        public string Card_EmployeePayAllocationSelect
        {
            get
            {
                return GetSqlFromResourceFile("Card_EmployeePayAllocationSelect");
            }
        }

        [System.Obsolete]
        public string Card_SupplierBuyingDetailsSelect
        {
            get
            {
                return GetSqlFromResourceFile("Card_SupplierBuyingDetailsSelect");
            }
        }

        [System.Obsolete]
        public string Card_SupplierPaymentDetailsSelect
        {
            get
            {
                return GetSqlFromResourceFile("Card_SupplierPaymentDetailsSelect");
            }
        }

        [System.Obsolete]
        public string Card_CardTagMappingSelect
        {
            get
            {
                return GetSqlFromResourceFile("Card_CardTagMappingSelect");
            }
        }

        /// <summary>
        /// TransferMoneyEvent_Select is obsolete; the Item keys that follow are not.
        /// </summary>
        [System.Obsolete]
        public string TransferMoneyEvent_Select
        {
            get
            {
                return GetSqlFromResourceFile("TransferMoneyEvent_Select");
            }
        }

        /// <summary>
        /// Item_Select and the item keys below are each fetched by their own literal, and none of
        /// them carries Obsolete.
        /// </summary>
        public string Item_Select
        {
            get
            {
                return GetSqlFromResourceFile("Item_Select");
            }
        }

        public string InventoriedItem_Select
        {
            get
            {
                return GetSqlFromResourceFile("InventoriedItem_Select");
            }
        }

        public string PurchasedItem_Select
        {
            get
            {
                return GetSqlFromResourceFile("PurchasedItem_Select");
            }
        }

        public string SoldItem_Select
        {
            get
            {
                return GetSqlFromResourceFile("SoldItem_Select");
            }
        }

        public string ItemHistoryLine_Select
        {
            get
            {
                return GetSqlFromResourceFile("ItemHistoryLine_Select");
            }
        }

        public string ItemAutoBuild_Select
        {
            get
            {
                return GetSqlFromResourceFile("ItemAutoBuild_Select");
            }
        }

        /// <summary>
        /// Sale quote and sale order keys come as Select, Lines_Select and Property_Select triples,
        /// each a separate resource entry.
        /// </summary>
        public string SaleQuote_Select
        {
            get
            {
                return GetSqlFromResourceFile("SaleQuote_Select");
            }
        }

        public string SaleQuoteLines_Select
        {
            get
            {
                return GetSqlFromResourceFile("SaleQuoteLines_Select");
            }
        }

        public string SaleQuoteProperty_Select
        {
            get
            {
                return GetSqlFromResourceFile("SaleQuoteProperty_Select");
            }
        }

        public string Term_Select
        {
            get
            {
                return GetSqlFromResourceFile("Term_Select");
            }
        }

        public string SaleOrder_Select
        {
            get
            {
                return GetSqlFromResourceFile("SaleOrder_Select");
            }
        }

        public string SaleOrderLines_Select
        {
            get
            {
                return GetSqlFromResourceFile("SaleOrderLines_Select");
            }
        }

        public string SaleOrderProperty_Select
        {
            get
            {
                return GetSqlFromResourceFile("SaleOrderProperty_Select");
            }
        }

        public string PurchaseOrder_Select
        {
            get
            {
                return GetSqlFromResourceFile("PurchaseOrder_Select");
            }
        }

        /// <summary>
        /// PurchaseOrder adds a SelectByBackOrderId key beside its Select, Lines and Property
        /// triple.
        /// </summary>
        public string PurchaseOrder_SelectByBackOrderId
        {
            get
            {
                return GetSqlFromResourceFile("PurchaseOrder_SelectByBackOrderId");
            }
        }

        public string PurchaseOrderLines_Select
        {
            get
            {
                return GetSqlFromResourceFile("PurchaseOrderLines_Select");
            }
        }

        public string PurchaseOrderProperty_Select
        {
            get
            {
                return GetSqlFromResourceFile("PurchaseOrderProperty_Select");
            }
        }

        /// <summary>
        /// All three PurchaseQuote select keys are obsolete. PurchaseQuote_FirstRecordIdByEventId
        /// further down carries no such marker, and neither do the PurchaseQuote update keys in
        /// SqlEmbeddedQueries.
        /// </summary>
        [System.Obsolete]
        public string PurchaseQuote_Select
        {
            get
            {
                return GetSqlFromResourceFile("PurchaseQuote_Select");
            }
        }

        [System.Obsolete]
        public string PurchaseQuoteLines_Select
        {
            get
            {
                return GetSqlFromResourceFile("PurchaseQuoteLines_Select");
            }
        }

        [System.Obsolete]
        public string PurchaseQuoteProperty_Select
        {
            get
            {
                return GetSqlFromResourceFile("PurchaseQuoteProperty_Select");
            }
        }

        public string ReceiveItemEventLine_UnitCount
        {
            get
            {
                return GetSqlFromResourceFile("ReceiveItemEventLine_UnitCount");
            }
        }

        /// <summary>
        /// FirstRecordIdByEventId keys exist for PurchaseEvent, PurchaseOrder and PurchaseQuote.
        /// Each is a separate entry, so one can change without the others.
        /// </summary>
        public string PurchaseEvent_FirstRecordIdByEventId
        {
            get
            {
                return GetSqlFromResourceFile("PurchaseEvent_FirstRecordIdByEventId");
            }
        }

        public string PurchaseOrder_FirstRecordIdByEventId
        {
            get
            {
                return GetSqlFromResourceFile("PurchaseOrder_FirstRecordIdByEventId");
            }
        }

        public string PurchaseQuote_FirstRecordIdByEventId
        {
            get
            {
                return GetSqlFromResourceFile("PurchaseQuote_FirstRecordIdByEventId");
            }
        }

        public string BusinessEvent_IsDuplicateChequeExists
        {
            get
            {
                return GetSqlFromResourceFile("BusinessEvent_IsDuplicateChequeExists");
            }
        }

        /// <summary>
        /// TaxCode_SelectAllItems and TaxCode_SelectConsolidated are distinct entries, not one
        /// statement with an option.
        /// </summary>
        public string TaxCode_SelectAllItems
        {
            get
            {
                return GetSqlFromResourceFile("TaxCode_SelectAllItems");
            }
        }

        public string TaxCode_SelectConsolidated
        {
            get
            {
                return GetSqlFromResourceFile("TaxCode_SelectConsolidated");
            }
        }

        public string PurchaseEvent_HasReferenceCardId
        {
            get
            {
                return GetSqlFromResourceFile("PurchaseEvent_HasReferenceCardId");
            }
        }

        public string SaleEvent_HasReferenceCardId
        {
            get
            {
                return GetSqlFromResourceFile("SaleEvent_HasReferenceCardId");
            }
        }

        /// <summary>
        /// Both PrintPayrollSummaries keys share a prefix, but the prefix is only part of each name
        /// string; they are separate entries.
        /// </summary>
        public string PrintPayrollSummaries_CalculateReportableEmployerSuper
        {
            get
            {
                return GetSqlFromResourceFile("PrintPayrollSummaries_CalculateReportableEmployerSuper");
            }
        }

        public string PrintPayrollSummaries_CalculateGeneratedAmount
        {
            get
            {
                return GetSqlFromResourceFile("PrintPayrollSummaries_CalculateGeneratedAmount");
            }
        }

        /// <summary>
        /// The DuplicateReferenceForCard keys repeat for sale, order and quote. A change to one
        /// resource does not carry over to the others.
        /// </summary>
        public string SaleEvent_SelectDuplicateReferenceForCard
        {
            get
            {
                return GetSqlFromResourceFile("SaleEvent_SelectDuplicateReferenceForCard");
            }
        }

        public string SaleOrder_SelectDuplicateReferenceForCard
        {
            get
            {
                return GetSqlFromResourceFile("SaleOrder_SelectDuplicateReferenceForCard");
            }
        }

        public string SaleQuote_SelectDuplicateReferenceForCard
        {
            get
            {
                return GetSqlFromResourceFile("SaleQuote_SelectDuplicateReferenceForCard");
            }
        }

        public string UserService_UserAccountUsagesInSystem
        {
            get
            {
                return GetSqlFromResourceFile("UserService_UserAccountUsagesInSystem");
            }
        }

        public string CompanyFile_HasTrackingTable
        {
            get
            {
                return GetSqlFromResourceFile("CompanyFile_HasTrackingTable");
            }
        }

        public string Purchase_GetDuplicateSupplierInvoiceId
        {
            get
            {
                return GetSqlFromResourceFile("Purchase_GetDuplicateSupplierInvoiceId");
            }
        }

        /// <summary>
        /// The three DoesExist keys are likewise one per document kind and resolved independently.
        /// </summary>
        public string SaleOrder_DoesOrderExist
        {
            get
            {
                return GetSqlFromResourceFile("SaleOrder_DoesOrderExist");
            }
        }

        public string SaleQuote_DoesQuoteExist
        {
            get
            {
                return GetSqlFromResourceFile("SaleQuote_DoesQuoteExist");
            }
        }

        public string Sale_DoesSaleExist
        {
            get
            {
                return GetSqlFromResourceFile("Sale_DoesSaleExist");
            }
        }

        public string PaySuperEventLine_HasReferenceSuperFund
        {
            get
            {
                return GetSqlFromResourceFile("PaySuperEventLine_HasReferenceSuperFund");
            }
        }

        public string ProfitSplit_AccountsInUse
        {
            get
            {
                return GetSqlFromResourceFile("ProfitSplit_AccountsInUse");
            }
        }

        public string SaleEvent_SelectExistsRecordId
        {
            get
            {
                return GetSqlFromResourceFile("SaleEvent_SelectExistsRecordId");
            }
        }

        /// <summary>
        /// Purchase_SelectEventIdsExist and Sale_SelectEventIdsExist are parallel keys for the
        /// purchase and sale sides.
        /// </summary>
        public string Purchase_SelectEventIdsExist
        {
            get
            {
                return GetSqlFromResourceFile("Purchase_SelectEventIdsExist");
            }
        }

        public string Sale_SelectEventIdsExist
        {
            get
            {
                return GetSqlFromResourceFile("Sale_SelectEventIdsExist");
            }
        }

        /// <summary>
        /// EInvoiceEvent_SelectById and InvoicePaymentSchedule_SelectById follow the same pattern
        /// with no Obsolete marker.
        /// </summary>
        public string EInvoiceEvent_SelectById
        {
            get
            {
                return GetSqlFromResourceFile("EInvoiceEvent_SelectById");
            }
        }

        /// <summary>
        /// Last key in the set. A new statement needs both an embedded resource entry and a
        /// property whose literal matches its name exactly.
        /// </summary>
        public string InvoicePaymentSchedule_SelectById
        {
            get
            {
                return GetSqlFromResourceFile("InvoicePaymentSchedule_SelectById");
            }
        }
    }
}
