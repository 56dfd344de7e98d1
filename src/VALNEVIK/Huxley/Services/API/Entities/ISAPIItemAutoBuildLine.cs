/*
 * Service-layer auto-build line, cloneable as this interface, adding the id of the component's
 * inventoried item and the component quantity as a double.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPIItemAutoBuildLine : ICloneable<ISAPIItemAutoBuildLine>, IItemAutoBuildLine
    {
        int ComponentInventoriedItemId { get; set; }
        double ComponentQuantity { get; set; }
    }
}
