/*
 * A business object with an optional parent job id, a header flag and a double completion
 * percentage.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IJob : IBusinessObject
    {
        int? ParentJobId { get; set; }
        bool IsHeader { get; set; }
        double PercentCompleted { get; set; }
    }
}
