/*
 * A unit of measure business object with a settable name.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IUnitOfMeasure : IBusinessObject
    {
        string Name { get; set; }
    }
}
