/*
 * Query type over card register entities, their ISAPICardRegister interface and card register
 * criteria. The second constructor copies an existing query through the base constructor.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Queries.CardRegister;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.CardRegister
{
    public class CardRegisterQuery : Query<Entities.CardRegister, ISAPICardRegister, ICardRegisterCriterion>, ICardRegisterQuery
    {
        public CardRegisterQuery()
        {}

        public CardRegisterQuery(CardRegisterQuery query)
            : base(query)
        {}
    }
}
