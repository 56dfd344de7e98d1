/*
 * A business object naming the built inventoried item and exposing a getter-only list of
 * IItemAutoBuildLine entries.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IItemAutoBuild : IBusinessObject
    {
        int BuiltInventoriedItemId { get; set; }
        IList<IItemAutoBuildLine> ItemAutoBuildLine { get; }
    }
}
