/*
 * Adds a lookup of one card-tag mapping that uses a tag id and a card id together.
 */
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Managers
{
    public interface ICardTagMappingManager : IBusinessObjectManager<ISAPICardTagMapping>
    {
        ISAPICardTagMapping GetCardTagMappingByTagId(int tagId, int cardId);
    }
}
