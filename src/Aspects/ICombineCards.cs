/*
 * Declares an aspect that combines a pair of cards within a given unit of work.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Aspects
{
    public interface ICombineCards : IAspect
    {
        void CombineCards(IUnitOfWork unitOfWork, ICardPair cardPair);
    }
}
