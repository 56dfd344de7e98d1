// Stand-in for System.Drawing.Image of System.Drawing.Common (GDI+), which is not served here and
// does not run on Linux. It holds a picture's encoded bytes (PNG, GIF, JPEG or BMP) and reads the
// size from the header; it neither decodes pixels nor re-encodes, so Save writes the picture in
// the format it was read in, whatever format is asked for.
using System.Drawing.Imaging;
using System.IO;

namespace System.Drawing
{
    public abstract class Image : IDisposable
    {
        protected Image(int width, int height, byte[] encoded, ImageFormat rawFormat)
        {
            Width = width;
            Height = height;
            Encoded = encoded;
            RawFormat = rawFormat;
        }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public ImageFormat RawFormat { get; internal set; }

        /// <summary>Ids of the metadata items; this stand-in reads none.</summary>
        public int[] PropertyIdList
        {
            get { return new int[0]; }
        }

        /// <summary>The encoded picture; null for a blank bitmap nothing was drawn on.</summary>
        internal byte[] Encoded { get; set; }

        public static Image FromStream(Stream stream)
        {
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                var bytes = memory.ToArray();
                int width, height;
                ImageFormat format;
                if (!TryReadHeader(bytes, out width, out height, out format))
                {
                    throw new ArgumentException("Parameter is not valid.", "stream");
                }

                return new Bitmap(width, height, bytes, format);
            }
        }

        public void Save(Stream stream, ImageFormat format)
        {
            if (Encoded == null)
            {
                throw new InvalidOperationException("The bitmap holds no picture.");
            }

            stream.Write(Encoded, 0, Encoded.Length);
        }

        public void Dispose()
        {
        }

        private static bool TryReadHeader(byte[] b, out int width, out int height, out ImageFormat format)
        {
            width = height = 0;
            format = null;
            if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
            {
                width = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
                height = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
                format = ImageFormat.Png;
            }
            else if (b.Length >= 10 && b[0] == 'G' && b[1] == 'I' && b[2] == 'F')
            {
                width = b[6] | (b[7] << 8);
                height = b[8] | (b[9] << 8);
                format = ImageFormat.Gif;
            }
            else if (b.Length >= 26 && b[0] == 'B' && b[1] == 'M')
            {
                width = BitConverter.ToInt32(b, 18);
                height = Math.Abs(BitConverter.ToInt32(b, 22));
                format = ImageFormat.Bmp;
            }
            else if (b.Length >= 4 && b[0] == 0xFF && b[1] == 0xD8)
            {
                // The size is in the first start-of-frame segment (SOF0 to SOF15 but DHT, JPG, DAC).
                var i = 2;
                while (i + 9 < b.Length && b[i] == 0xFF)
                {
                    var marker = b[i + 1];
                    var length = (b[i + 2] << 8) | b[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        height = (b[i + 5] << 8) | b[i + 6];
                        width = (b[i + 7] << 8) | b[i + 8];
                        format = ImageFormat.Jpeg;
                        break;
                    }

                    i += 2 + length;
                }
            }

            return format != null && width > 0 && height > 0;
        }
    }
}
