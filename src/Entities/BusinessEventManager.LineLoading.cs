/*
 * Builds event lines for a business event from database rows, and turns dynamic rows into typed
 * tax transaction components. CreateBusinessEventLines runs the sale-event-line query for one id
 * and appends each converted row to the caller's list. LazyLoadTaxTransactions then walks such a
 * list and forces enumeration of each non-null tax transaction's components. The component factory
 * picks a subclass from the row's numeric Type.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using Dapper;
using VALNEVIK.Huxley.BusinessLayer.Resources;
using VALNEVIK.Huxley.Utilities;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public abstract partial class BusinessEventManager<TInterface, TEntity> :
        HierarchicalBusinessObjectManager<TInterface, TEntity, BusinessEvent>, IBusinessEventManager<TInterface>
        where TInterface : IBusinessEventBase, IBusinessObject where TEntity : BusinessEvent, TInterface, new()
    {
        protected static TaxTransactionComponent CreateDynamicTaxTransactionComponent(dynamic taxTransactionComponent)
        {
            // Type is cast to int so it can match the integer case labels. For example, Type 3
            // goes to WithheldComponent, while any value outside 2 to 6 falls to the default.
            switch ((int)taxTransactionComponent.Type)
            {
                default:
                    // Unmatched types give a bare component with no fields read from the row.
                    return new TaxTransactionComponent();
                case 2:
                    return ClaimableComponent.CreateFromDynamic(taxTransactionComponent);
                case 3:
                    return WithheldComponent.CreateFromDynamic(taxTransactionComponent);
                case 4:
                    return ExpensedComponent.CreateFromDynamic(taxTransactionComponent);
                case 5:
                    return PostEventComponent.CreateFromDynamic(taxTransactionComponent);
                case 6:
                    return NonPostableComponent.CreateFromDynamic(taxTransactionComponent);
            }
        }

        protected IList CreateBusinessEventLines(int id, DbConnection connection, IList businessEventLines)
        {
            // The query returns one row per line of the event with this id. The rows are dynamic,
            // so the conversion below is resolved at run time.
            foreach (dynamic row in connection.Query<dynamic>(SqlQueries.Init(connection).SaleEventLine_SelectById, new { Id = id }))
            {
                // Each line is built with no tax transaction.
                TaxTransaction taxTransaction = null;
                BusinessEventLine businessEventLine = CreateDynamicBusinessEventLineTypes(row, taxTransaction);
                businessEventLines.Add(businessEventLine);
            }

            // This is the same list that was passed in, with the new lines appended after any it
            // already held.
            return businessEventLines;
        }

        protected void LazyLoadTaxTransactions(IList businessEventLines)
        {
            foreach (dynamic businessEventLine in businessEventLines)
            {
                var taxTransaction = businessEventLine.TaxTransaction;

                // lazy load the tax transaction components
                if (businessEventLine.TaxTransaction != null)
                {
                    // Enumerable.ToList is called as a static method because extension method
                    // syntax cannot bind on a dynamic receiver. The resulting list is discarded;
                    // the call only forces enumeration.
                    Enumerable.ToList(businessEventLine.TaxTransaction.TaxTransactionComponent);
                }
            }
        }
    }
}
