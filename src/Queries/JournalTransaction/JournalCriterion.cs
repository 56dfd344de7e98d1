/*
 * Filters that can be applied to journal transactions, plus the query type that uses them. Most
 * build a lambda over JournalTransaction in the constructor and store it in the inherited
 * _expression field. The date criteria instead pass a property name, comparison kind and value to
 * FieldAccessCriterion. EventIdCriterion assembles its expression tree itself in GetExpression,
 * from the parameter it is handed.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.Services.API.Queries;
using VALNEVIK.Huxley.Services.API.Queries.JournalTransaction;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.API;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.JournalTransaction
{
    [Obsolete("TO be removed since it is not combined well with other JournalLine sub-queries.")]
    public class ReconcileDateCriterion : InvocationCriterion<Entities.JournalTransaction>, IJournalTransactionCriterion 
    {
        public ReconcileDateCriterion(ExpressionType expressionType, DateTime? value)
            : base()
        {
            //Expressions cannot use record fields, because they covert to Expressions like:- 
            //   jl.ReconciledDate == value)).Count() > 0,value='2008-01-01T00:00:00'

            if (value.HasValue)
            {
                _expression = jt => jt.JournalLine.Any(jl => jl.ReconciledDate == value);
            }
            else
            {
                _expression = jt => jt.JournalLine.Any(jl => !jl.ReconciledDate.HasValue);
            }
        }
    }

    public class DatePostedCriterion : FieldAccessCriterion<DateTime?>, IJournalTransactionCriterion
    {
        /// <summary>
        /// Hands the property name DatePosted, the comparison kind (for example
        /// ExpressionType.LessThan) and the value to FieldAccessCriterion to build the comparison.
        /// </summary>
        public DatePostedCriterion(ExpressionType expressionType, DateTime? value)
            : base("DatePosted", expressionType, value)
        {
        }
    }

    //HUXLEY-1433: This criterion must have parentheses around it if it is being added
    // with other criteria
    public class SourceJournalCriterion : InvocationCriterion<Entities.JournalTransaction>, IJournalTransactionCriterion
    {
        public SourceJournalCriterion(SourceJournalType type)
            : base()
        {
            // JournalType is compared as an int, so the enum is cast; a type whose underlying
            // value is 3 matches rows with JournalType 3.
            _expression = jt => jt.JournalType == (int)type;
        }

        public SourceJournalCriterion(SourceJournalType type1, SourceJournalType type2)
            : base()
        {
            _expression = jt => jt.JournalType == (int)type1 || jt.JournalType == (int)type2;
        }
    }
   
    public class SourceJournalTypeCriterion<T> : InvocationCriterion<Entities.JournalTransaction>, IJournalTransactionCriterion where T : VALNEVIK.Huxley.BusinessLayer.Entities.BusinessEvent
    {
        public SourceJournalTypeCriterion()
            : base()
        {
            // The is test also accepts subclasses of T, so naming a base event type selects every
            // event derived from it.
            _expression = jt => jt.BusinessEvent is T;
        }
    }

    public class ItemCriterion : InvocationCriterion<Entities.JournalTransaction>, IJournalTransactionCriterion
    {
        public ItemCriterion(int itemId)
            : base()
        {
            BuildExpression(itemId);

        }

        /// <summary>
        /// A null item does not disable the filter: it matches transactions whose purchase or sale
        /// event has at least one item line with an Item set.
        /// </summary>
        public ItemCriterion(Entities.Item item)
        {
            if (item == null)
            {
                _expression = jt => jt.BusinessEvent is Entities.PurchaseEvent && ((Entities.PurchaseEvent)jt.BusinessEvent).BusinessEventLine.Any(pl => pl is Entities.PurchaseEventItemLine && ((Entities.PurchaseEventItemLine)pl).Item != null) ||
                    jt.BusinessEvent is Entities.SaleEvent && ((Entities.SaleEvent)jt.BusinessEvent).BusinessEventLine.Any(pl => pl is Entities.SaleEventItemLine && ((Entities.SaleEventItemLine)pl).Item != null);
            }
            else
            {
                BuildExpression(item.Id);
            }
            
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so this reads as (purchase event with a matching item
        /// line) or (sale event with a matching item line). For example, itemId 5 matches a sale
        /// whose item line has Item.RecordID 5, and other event types never match.
        /// </summary>
        private void BuildExpression(int itemId)
        {
            _expression = jt => jt.BusinessEvent is Entities.PurchaseEvent && ((Entities.PurchaseEvent)jt.BusinessEvent).BusinessEventLine.Any(pl => pl is Entities.PurchaseEventItemLine && ((Entities.PurchaseEventItemLine)pl).Item.RecordID == itemId) ||
                jt.BusinessEvent is Entities.SaleEvent && ((Entities.SaleEvent)jt.BusinessEvent).BusinessEventLine.Any(pl => pl is Entities.SaleEventItemLine && ((Entities.SaleEventItemLine)pl).Item.RecordID == itemId);

        }
    }
   
    public class SupplierInvoiceOrderCriterion : InvocationCriterion<Entities.JournalTransaction>, IJournalTransactionCriterion
    {
        public SupplierInvoiceOrderCriterion(string invoiceNumber)
            : base()
        {           
                // Only purchase events match, and only when their ReferenceForCard equals the
                // invoice number exactly.
                _expression = jt => jt.BusinessEvent is Entities.PurchaseEvent && 
                    ((Entities.PurchaseEvent)jt.BusinessEvent).ReferenceForCard == invoiceNumber;           
        }

    }

    public class MemoCriterion : InvocationCriterion<Entities.JournalTransaction>, IJournalTransactionCriterion
    {
        public MemoCriterion(string memo)
            : base()
        {
            // Substring match on the memo, applied to any business event type, unlike the
            // reference criteria that test for purchase or sale events.
            _expression = jt => jt.BusinessEvent.Memo.Contains(memo);
        }
    }

    public class CustomerPurchaseOrderCriterion : InvocationCriterion<Entities.JournalTransaction>, IJournalTransactionCriterion
    {
        public CustomerPurchaseOrderCriterion(string poNumber)
            : base()
        {
            // Sale-side counterpart of SupplierInvoiceOrderCriterion: only sale events whose
            // ReferenceForCard equals the PO number match.
            _expression = jt => jt.BusinessEvent is Entities.SaleEvent &&
                ((Entities.SaleEvent)jt.BusinessEvent).ReferenceForCard == poNumber;
        }
    }

    public class DateOccurredCriterion : FieldAccessCriterion<DateTime?>, IJournalTransactionCriterion
    {
        public DateOccurredCriterion(ExpressionType expressionType, DateTime? value)
            : base("DateOccurred", expressionType, value)
        {
        }
    }

    public class EventIdCriterion : Criterion, IJournalTransactionCriterion
    {
        private readonly string _eventId;
        private readonly ExpressionType _expressionType;

        public EventIdCriterion(ExpressionType expressionType, string eventId)
        {
            // Only equality is accepted; any other comparison kind fails at construction rather
            // than when the query runs.
            if (expressionType != ExpressionType.Equal)
            {
                throw new NotImplementedException();
            }

            _eventId = eventId;
            _expressionType = expressionType;
        }

        /// <summary>
        /// The lambda reading BusinessEvent.Description is invoked on the caller's parameter e, so
        /// e must be a JournalTransaction parameter, and the result is compared with the stored id
        /// as a string constant.
        /// </summary>
        public override Expression GetExpression(ParameterExpression e)
        {
            return Expression.MakeBinary(_expressionType,
                Expression.Invoke((Expression<Func<Entities.JournalTransaction, string>>)(jt => jt.BusinessEvent.Description), e), 
                Expression.Constant(_eventId, typeof(string)));
        }
           
    }



    /// <summary>
    /// Has no members of its own; its generic arguments tie the shared Query logic to
    /// JournalTransaction entities, ISAPIJournalTransaction and IJournalTransactionCriterion.
    /// </summary>
    public class JournalTransactionQuery : Query<BusinessLayer.Entities.JournalTransaction, ISAPIJournalTransaction, IJournalTransactionCriterion>, IJournalTransactionQuery
    {
        
    }



}
