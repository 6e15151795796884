using System.Linq;

using Rendario.Imaging;

namespace RENDARIO.Applications.AIA.AutoFocus.Filters
{
    /// <summary>
    /// Removes sensor noise with a 3x3 median; returns a new image of the same size and format,
    /// whose border keeps its values.
    /// </summary>
    public class NoiseFilter : IFilter
    {
        public object ApplyFilter(object input)
        {
            RawImage image = (RawImage)input;
            int w = image.Descriptor.Width, h = image.Descriptor.Height;
            RawImage result = Ripl.Conversions.Recode(image, image.Descriptor.Bits, image.Descriptor.PixelEncoding);
            for (int y = 1; y < h - 1; y++)
            {
                for (int x = 1; x < w - 1; x++)
                {
                    result.Pixels[y * w + x] = Enumerable.Range(0, 9)
                        .Select(i => image.Pixels[(y + i / 3 - 1) * w + x + i % 3 - 1]).OrderBy(p => p).ElementAt(4);
                }
            }
            return result;
        }
    }
}
