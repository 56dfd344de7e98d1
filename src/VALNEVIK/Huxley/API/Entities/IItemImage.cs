/*
 * Holds a settable System.Drawing.Image for an item.
 */
using System.Drawing;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IItemImage
    {
        Image ItemImage { get; set; }
    }
}
