/*
 * Looks up card-to-tag mapping records in the unit of work's table, either by record id or by a
 * tag and card pair.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities {
    using System.Linq;
    using API.Managers;
    using Core;
    using VALNEVIK.Huxley.Services.API.Entities;


    public class CardTagMappingManager : BusinessObjectManager<ISAPICardTagMapping, CardTagMapping>, ICardTagMappingManager {
        public CardTagMappingManager(IUnitOfWork dc)
            : base(dc) {
        }
        public override ISAPICardTagMapping GetItemById(int id) {
            return Table.SingleOrDefault(x => x.RecordID == id);
        }
        public ISAPICardTagMapping GetCardTagMappingByTagId(int tagId, int cardId) {
            // SingleOrDefault returns null when no record matches the pair and throws if two
            // records share it.
            return Table.SingleOrDefault(t => t.TagId == tagId && t.CardId == cardId);
        }
    }
}
