/*
 * Superannuation fund aggregate root with an IsSystem flag and a Clone returning its own type.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPISuperannuationFund : IAggregateRoot, ISuperannuationFund
    {
        bool IsSystem { get; set; }

        ISAPISuperannuationFund Clone();
    }
}
