/*
 * A card id paired with a System.Drawing image, both settable; it extends nothing.
 */
using System.Drawing;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPICardImage
    {
        int CardId { get; set; }
        Image Image { get; set; }
    }
}
