/*
 * Builds a filter that matches journal transactions whose business event is a transfer event tied
 * to a given card. When no card is given, it matches a transfer event with any card.
 */
using System.Linq.Expressions;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.JournalTransaction;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.JournalTransaction
{
    public class CardCriterion : InvocationCriterion<BusinessLayer.Entities.JournalTransaction>, IJournalTransactionCriterion
    {
        public CardCriterion(int cardId)
        {
            BuildExpression(cardId);
        }

        public CardCriterion(ICard card)
        {
            if (card != null)
            {
                BuildExpression(card.Id);
            }
            else
            {
                // A null card matches every transfer event that has some card; events of other
                // types never match.
                _expression = jt => (jt.BusinessEvent is BaseTransferEvent) && ((BaseTransferEvent)jt.BusinessEvent).Card != null;
            }
        }

        private void BuildExpression(int cardId)
        {
            _expression = jt => (jt.BusinessEvent is BaseTransferEvent) && ((BaseTransferEvent)jt.BusinessEvent).Card.RecordID == cardId;
        }
    }
}
