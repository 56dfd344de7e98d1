// Stand-in for System.Drawing.Imaging.ImageFormat of System.Drawing.Common (GDI+), which is not
// served here and does not run on Linux. Only the formats the business layer names or reads.
namespace System.Drawing.Imaging
{
    public sealed class ImageFormat
    {
        private readonly string _name;

        private ImageFormat(string name)
        {
            _name = name;
        }

        public static ImageFormat Bmp { get; } = new ImageFormat("Bmp");

        public static ImageFormat Gif { get; } = new ImageFormat("Gif");

        public static ImageFormat Jpeg { get; } = new ImageFormat("Jpeg");

        public static ImageFormat Png { get; } = new ImageFormat("Png");

        public override string ToString()
        {
            return _name;
        }
    }
}
