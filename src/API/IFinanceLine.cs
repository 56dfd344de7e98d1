/*
 * Declares a finance line combining description, domain object and amounts with optional account
 * and job ids.
 */
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.API
{
    public interface IFinanceLine : IDescriptionLine, IDomainObject, IAmountsLine
    {
        int? AccountId { get; set; }
        int? JobId { get; set; }
    }
}
