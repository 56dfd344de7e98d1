// Stand-in for System.Drawing.Bitmap of System.Drawing.Common (GDI+); see Image.cs.
using System.Drawing.Imaging;

namespace System.Drawing
{
    public sealed class Bitmap : Image
    {
        /// <summary>A blank bitmap; a picture of the same size may be drawn on it.</summary>
        public Bitmap(int width, int height)
            : base(width, height, null, ImageFormat.Png)
        {
        }

        public Bitmap(Image original)
            : base(original.Width, original.Height, original.Encoded, original.RawFormat)
        {
        }

        internal Bitmap(int width, int height, byte[] encoded, ImageFormat rawFormat)
            : base(width, height, encoded, rawFormat)
        {
        }
    }
}
