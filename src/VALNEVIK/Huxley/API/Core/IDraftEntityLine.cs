/*
 * A stored draft line whose local and foreign amounts may each be null.
 */
namespace VALNEVIK.Huxley.API.Core
{
    public interface IDraftEntityLine : IBusinessObject
    {
        decimal? Amount { get; set; }
        decimal? AmountForeign { get; set; }
    }
}
