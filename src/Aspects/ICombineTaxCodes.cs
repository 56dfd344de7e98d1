/*
 * Declares an aspect that combines a pair of tax codes within a given unit of work.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Aspects
{
    public interface ICombineTaxCodes : IAspect
    {
        void CombineTaxCodes(IUnitOfWork unitOfWork, ITaxCodePair taxCodePair);
    }
}
