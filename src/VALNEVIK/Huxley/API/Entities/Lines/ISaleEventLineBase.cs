/*
 * Base for sale event lines: an optional parent event id, a description, and a Reverse operation
 * that each implementer must provide.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface ISaleEventLineBase : IBusinessObject
    {
        int? ParentBusinessEventId { get; set; }
        string Description { get; set; }
        void Reverse();
    }
}
