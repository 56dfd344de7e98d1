using System.Linq;
using System.Drawing;
using System.IO;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Extension methods working with entities required with in the context of BusinessLayer
    /// </summary>
    internal static class EntityExtensions
    {		
        /// <summary>
        /// Returns an image from bytes.
        /// </summary>
        /// <param name="bytes"> The bytes.</param>
        /// <returns>Image from bytes</returns>
        public static Image BytesToImage(this byte[] bytes)
        {
            // Image.FromStream needs its stream to stay open for the life of the image. Copying
            // the image into a new Bitmap before the using blocks close is what lets the returned
            // image outlive the stream.
            using (var ms = new MemoryStream(bytes))
            using (var originalImg = Image.FromStream(ms))
            {
                // The copy keeps the pixels and size but not the metadata or the original format.
                var img = new Bitmap(originalImg.Width, originalImg.Height);
                // The Graphics object made here is disposed once the drawing is done.
                using (var g = Graphics.FromImage(img))
                    g.DrawImage(originalImg, new Point());

                return img;
            }
        }

        /// <summary>
        /// Returns bytes from an image.
        /// </summary>
        /// <param name="img"> The img.</param>
        /// <returns>Bytes from image</returns>
        public static byte[] ImageToBytes(this Image img)
        {
            using (var ms = new MemoryStream())
            {
                // An image that has metadata is saved in its own RawFormat. One with none, such as
                // a Bitmap from BytesToImage, has no usable raw format, so it is re-encoded as GIF
                // instead.
                if (img.PropertyIdList.Any())
                    img.Save(ms, img.RawFormat);
                else
                {
                    using (var newImg = new Bitmap(img))
                        newImg.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);
                }
                return ms.ToArray();
            }
        }
    }
}
