/*
 * Reads each file named after the width and height as little-endian unsigned 16-bit pixels, then
 * prints one tab-separated line per measure with the path, the measure's name and its score.
 */
using System;
using System.Buffers.Binary;
using System.IO;

using Rendario.Imaging;
using RENDARIO.Applications.AIA.AutoFocus.Sharpness;
using RENDARIO.Applications.AIA.AutoFocus.SharpnessLib;

namespace RENDARIO.Applications.AIA.AutoFocus.Example
{
    // Scores raw 16-bit frames with each measure: WIDTH HEIGHT FILE...
    public class Program
    {
        public static void Main(string[] args)
        {
            int width = int.Parse(args[0]), height = int.Parse(args[1]);
            BaseSharpness[] measures = { new DerivativeSharpness(), new FrequencyBandSharpness(), new ScaledFrequencySharpness() };
            for (int f = 2; f < args.Length; f++)
            {
                byte[] bytes = File.ReadAllBytes(args[f]);
                RawImage image = new RawImage(width, height, 16, RawImage.Encoding.Unsigned);
                for (int i = 0; i < image.Pixels.Length; i++)
                {
                    // Pixel i takes bytes 2i and 2i+1, low byte first; a file shorter than 2 *
                    // width * height bytes throws here, and extra bytes are ignored.
                    image.Pixels[i] = BinaryPrimitives.ReadUInt16LittleEndian(bytes.AsSpan(2 * i));
                }
                foreach (BaseSharpness measure in measures)
                {
                    Console.WriteLine("{0}\t{1}\t{2}", args[f], measure.Name, measure.Calculate(image));
                }
            }
        }
    }
}
