// Stand-in for System.Drawing.Graphics of System.Drawing.Common (GDI+); see Image.cs. It draws
// only what copying a picture needs: a whole picture onto a bitmap of its size at the origin.
namespace System.Drawing
{
    public sealed class Graphics : IDisposable
    {
        private readonly Image _target;

        private Graphics(Image target)
        {
            _target = target;
        }

        public static Graphics FromImage(Image image)
        {
            return new Graphics(image);
        }

        public void DrawImage(Image image, Point point)
        {
            if (point != Point.Empty || image.Width != _target.Width || image.Height != _target.Height)
            {
                throw new NotSupportedException("Only a whole picture can be drawn, at the origin of a bitmap of its size.");
            }

            _target.Encoded = image.Encoded;
            _target.RawFormat = image.RawFormat;
        }

        public void Dispose()
        {
        }
    }
}
