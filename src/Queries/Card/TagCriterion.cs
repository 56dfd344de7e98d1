using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries;
using VALNEVIK.Huxley.Services.API.Queries.Card;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.Card
{
    /// <summary>
    /// Filtering <see cref="VALNEVIK.Huxley.BusinessLayer.Entities.Card"/>s by <see cref="VALNEVIK.Huxley.Services.API.Entities.CardTag"/> are mapped.
    /// </summary>
    public class TagCriterion : InvocationCriterion<Entities.Card>, ICardCriterion
    {
        /// <summary>
        /// Contructor.
        /// </summary>
        /// <param name="tagId">
        /// Tag identifier.
        /// </param>
        public TagCriterion(int tagId)
        {
            // Matches through the CardTagMapping link rows. A card with several tags matches if
            // any mapping has this tag id, and an untagged card never matches.
            _expression = c => c.CardTagMapping.Any(a => a.TagId == tagId);
        }
    }
}
