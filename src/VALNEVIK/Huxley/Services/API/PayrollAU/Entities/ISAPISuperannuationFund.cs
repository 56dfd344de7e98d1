using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPISuperannuationFund : IAggregateRoot
    {
        bool IsSystem { get; set; }

        ISAPISuperannuationFund Clone();
    }
}
