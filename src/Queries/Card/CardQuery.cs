/*
 * Exposes card queries as ICardQuery, taking ICardCriterion filters; its empty body leaves all
 * behaviour to the generic Query base.
 */
using VALNEVIK.Huxley.Services.API.Queries.Card;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.Card
{
    public class CardQuery : Query<Entities.Card, ISAPICard, ICardCriterion>, ICardQuery
    {
    }
}
