/*
 * Exposes named SQL statements stored as embedded resources in the SqlEmbeddedQueries set, each
 * fetched by a string key through the base class's GetSqlFromResourceFile. An instance can only be
 * obtained through Init, which picks the database type from the runtime class name of a
 * DbConnection. The base class receives that type and the set name. Through the two overrides it
 * also gets the resource name prefix and a SQLServer default. The properties then simply forward
 * keys. Many keys come as Update_Filter and Update_Operation pairs per entity.
 */
using System.Data.Common;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Resources
{
    internal class SqlEmbeddedQueries : BaseSqlQueries
    {
        /// <summary>
        /// Private, so Init is the only way to build an instance; the set name "SqlEmbeddedQueries"
        /// is fixed here rather than passed in.
        /// </summary>
        private SqlEmbeddedQueries(DatabaseType databaseType)
            : base(databaseType, "SqlEmbeddedQueries")
        {
        }

        public static SqlEmbeddedQueries Init(DbConnection connection)
        {
            // Type.Name is the class name without namespace, so only that short name decides the
            // database type. A null connection throws NullReferenceException before any lookup.
            // Each call builds a new instance.
            return new SqlEmbeddedQueries(GetTypeByConnectionName(connection.GetType().Name));
        }

        /// <summary>
        /// Resources must be embedded under this namespace prefix, e.g.
        /// VALNEVIK.Huxley.BusinessLayer.Resources.SqlEmbeddedQueries; renaming the namespace or
        /// moving the files breaks the lookup.
        /// </summary>
        protected override string GetResourceFileBaseName(string resourceName)
        {
            return string.Format("VALNEVIK.Huxley.BusinessLayer.Resources.{0}", resourceName);
        }

        /// <summary>
        /// Returns SQLServer unconditionally whenever the base class asks for a default; it does
        /// not look at the connection that Init received.
        /// </summary>
        protected override DatabaseType GetDefaultDatabaseType()
        {
            return DatabaseType.SQLServer;
        }

        /// <summary>
        /// No property has a backing field, so every read calls GetSqlFromResourceFile again; any
        /// caching is up to the base class. Each literal key equals its property name.
        /// </summary>
        public string AccountBalance_Update_Filter
        {
            get
            {
                return GetSqlFromResourceFile("AccountBalance_Update_Filter");
            }
        }

        public string AccountBalance_Update_Operation
        {
            get
            {
                return GetSqlFromResourceFile("AccountBalance_Update_Operation");
            }
        }

        /// <summary>
        /// Each AccountBudget key is a separate resource entry. Renaming a property leaves its key
        /// untouched, while renaming a key needs the same rename in the resource.
        /// </summary>
        public string AccountBudget_AccountId
        {
            get
            {
                return GetSqlFromResourceFile("AccountBudget_AccountId");
            }
        }

        public string AccountBudget_Amount
        {
            get
            {
                return GetSqlFromResourceFile("AccountBudget_Amount");
            }
        }

        public string AccountBudget_Insert_Operation
        {
            get
            {
                return GetSqlFromResourceFile("AccountBudget_Insert_Operation");
            }
        }

        public string AccountBudget_Month
        {
            get
            {
                return GetSqlFromResourceFile("AccountBudget_Month");
            }
        }

        public string AccountBudget_Update_Filter
        {
            get
            {
                return GetSqlFromResourceFile("AccountBudget_Update_Filter");
            }
        }

        public string AccountBudget_Update_Operation
        {
            get
            {
                return GetSqlFromResourceFile("AccountBudget_Update_Operation");
            }
        }

        public string AccountBudget_Year
        {
            get
            {
                return GetSqlFromResourceFile("AccountBudget_Year");
            }
        }

        /// <summary>
        /// AccountRegister has ten keys in this class, and each is looked up on its own.
        /// </summary>
        public string AccountRegister_AccountId
        {
            get
            {
                return GetSqlFromResourceFile("AccountRegister_AccountId");
            }
        }

        public string AccountRegister_Insert_Operation
        {
            get
            {
                return GetSqlFromResourceFile("AccountRegister_Insert_Operation");
            }
        }

        public string AccountRegister_Month
        {
            get
            {
                return GetSqlFromResourceFile("AccountRegister_Month");
            }
        }

        public string AccountRegister_Update_Filter
        {
            get
            {
                return GetSqlFromResourceFile("AccountRegister_Update_Filter");
            }
        }

        public string AccountRegister_Update_Operation_Activity
        {
            get
            {
                return GetSqlFromResourceFile("AccountRegister_Update_Operation_Activity");
            }
        }

        /// <summary>
        /// The 13Period suffix is part of the key string, so this names an entry separate from the
        /// plain Activity key. Choosing between them is left to the caller.
        /// </summary>
        public string AccountRegister_Update_Operation_Activity13Period
        {
            get
            {
                return GetSqlFromResourceFile("AccountRegister_Update_Operation_Activity13Period");
            }
        }

        public string AccountRegister_Update_Operation_Adjustment
        {
            get
            {
                return GetSqlFromResourceFile("AccountRegister_Update_Operation_Adjustment");
            }
        }

        public string AccountRegister_Update_Operation_Adjustment13Period
        {
            get
            {
                return GetSqlFromResourceFile("AccountRegister_Update_Operation_Adjustment13Period");
            }
        }

        public string AccountRegister_Update_Operation_UnitCount
        {
            get
            {
                return GetSqlFromResourceFile("AccountRegister_Update_Operation_UnitCount");
            }
        }

        public string AccountRegister_Year
        {
            get
            {
                return GetSqlFromResourceFile("AccountRegister_Year");
            }
        }

        /// <summary>
        /// Account_Update_Filter and Account_Update_Operation follow the same pair pattern as the
        /// entity keys around them.
        /// </summary>
        public string Account_Update_Filter
        {
            get
            {
                return GetSqlFromResourceFile("Account_Update_Filter");
            }
        }

        public string Account_Update_Operation
        {
            get
            {
                return GetSqlFromResourceFile("Account_Update_Operation");
            }
        }

        public string BusinessEvent_Update_Filter
        {
            get
            {
                return GetSqlFromResourceFile("BusinessEvent_Update_Filter");
            }
        }

        public string BusinessEvent_Update_Operation
        {
            get
            {
                return GetSqlFromResourceFile("BusinessEvent_Update_Operation");
            }
        }

        public string PurchaseOrder_Update_Filter
        {
            get
            {
                return GetSqlFromResourceFile("PurchaseOrder_Update_Filter");
            }
        }

        public string PurchaseOrder_Update_Operation
        {
            get
            {
                return GetSqlFromResourceFile("PurchaseOrder_Update_Operation");
            }
        }

        /// <summary>
        /// These PurchaseQuote update keys carry no Obsolete attribute, unlike the PurchaseQuote
        /// select keys in SqlQueries.
        /// </summary>
        public string PurchaseQuote_Update_Filter
        {
            get
            {
                return GetSqlFromResourceFile("PurchaseQuote_Update_Filter");
            }
        }

        public string PurchaseQuote_Update_Operation
        {
            get
            {
                return GetSqlFromResourceFile("PurchaseQuote_Update_Operation");
            }
        }

        public string SaleOrder_Update_Filter
        {
            get
            {
                return GetSqlFromResourceFile("SaleOrder_Update_Filter");
            }
        }

        public string SaleOrder_Update_Operation
        {
            get
            {
                return GetSqlFromResourceFile("SaleOrder_Update_Operation");
            }
        }

        public string SaleQuote_Update_Filter
        {
            get
            {
                return GetSqlFromResourceFile("SaleQuote_Update_Filter");
            }
        }

        /// <summary>
        /// Last key in the set. Adding a statement means embedding the resource entry and adding a
        /// property whose literal matches it exactly.
        /// </summary>
        public string SaleQuote_Update_Operation
        {
            get
            {
                return GetSqlFromResourceFile("SaleQuote_Update_Operation");
            }
        }
    }
}
