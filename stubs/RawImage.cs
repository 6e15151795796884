// Stand-in for the Rendario.Imaging library, which can't be had: a grey image held as doubles.
namespace Rendario.Imaging
{
    public class RawImage
    {
        public enum Encoding
        {
            Unsigned,
            IEEE
        }

        public ImageDescriptor Descriptor;

        // pixel values, row by row
        public double[] Pixels;

        public RawImage(int width, int height, int bits, Encoding encoding)
        {
            Descriptor = new ImageDescriptor { Width = width, Height = height, Bits = bits, PixelEncoding = encoding };
            Pixels = new double[width * height];
        }
    }

    public class ImageDescriptor
    {
        public int Width;
        public int Height;
        public int Bits;
        public RawImage.Encoding PixelEncoding;
    }
}
