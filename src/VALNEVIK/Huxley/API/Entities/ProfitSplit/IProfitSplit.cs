/*
 * A profit split as an aggregate root, holding its company type.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities.ProfitSplit
{
    public interface IProfitSplit : IAggregateRoot
    {
        ProfitSplitCompanyType CompanyType { get; set; }
    }
}
