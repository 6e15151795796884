// Stand-in for the Rendario.Imaging library, which can't be had; the FFT is MathNet.Numerics'.
using System;
using System.Linq;
using System.Numerics;
using MathNet.Numerics;
using MathNet.Numerics.IntegralTransforms;
using Rendario.Imaging.RIPL;

namespace Rendario.Imaging.RIPL
{
    public enum FFT_Mode
    {
        POwerOfTwo
    }

    public enum FFT_Window
    {
        MinHolder
    }
}

namespace Rendario.Imaging
{
    public static class Ripl
    {
        public static class Conversions
        {
            public static RawImage Recode(RawImage image, int bits, RawImage.Encoding encoding)
            {
                RawImage result = new RawImage(image.Descriptor.Width, image.Descriptor.Height, bits, encoding);
                image.Pixels.CopyTo(result.Pixels, 0);
                return result;
            }
        }

        public static class Statistics
        {
            public static double Mean(RawImage image)
            {
                return image.Pixels.Average();
            }

            public static double SumSquares(RawImage image)
            {
                return image.Pixels.Sum(p => p * p);
            }

            // entry k: mean of the pixels at distance r from the centre with k <= r/step < k+1
            public static double[] CircularAverage(RawImage spectrum, double step)
            {
                int w = spectrum.Descriptor.Width, h = spectrum.Descriptor.Height;
                int n = (int)(Math.Min(w, h) / 2 / step);
                double[] sum = new double[n];
                int[] count = new int[n];
                for (int i = 0; i < spectrum.Pixels.Length; i++)
                {
                    int k = (int)(Math.Sqrt(Math.Pow(i % w - w / 2, 2) + Math.Pow(i / w - h / 2, 2)) / step);
                    if (k < n)
                    {
                        sum[k] += spectrum.Pixels[i];
                        count[k]++;
                    }
                }
                return sum.Select((s, k) => count[k] > 0 ? s / count[k] : 0).ToArray();
            }
        }

        public static class Basic
        {
            // acts in place and returns the same image
            public static RawImage Subtract(RawImage image, double value)
            {
                for (int i = 0; i < image.Pixels.Length; i++)
                {
                    image.Pixels[i] -= value;
                }
                return image;
            }
        }

        public static class Filters
        {
            // gradient magnitude; the border stays 0
            public static RawImage Sobel(RawImage image)
            {
                int w = image.Descriptor.Width, h = image.Descriptor.Height;
                RawImage result = new RawImage(w, h, 32, RawImage.Encoding.IEEE);
                double[] p = image.Pixels;
                for (int y = 1; y < h - 1; y++)
                {
                    for (int x = 1; x < w - 1; x++)
                    {
                        int i = y * w + x;
                        double gx = p[i - w + 1] + 2 * p[i + 1] + p[i + w + 1] - p[i - w - 1] - 2 * p[i - 1] - p[i + w - 1];
                        double gy = p[i + w - 1] + 2 * p[i + w] + p[i + w + 1] - p[i - w - 1] - 2 * p[i - w] - p[i - w + 1];
                        result.Pixels[i] = Math.Sqrt(gx * gx + gy * gy);
                    }
                }
                return result;
            }
        }

        public static class Transforms
        {
            // power spectrum, zero frequency at the centre, of the Blackman-Harris tapered image
            // zero-padded to powers of two (the only window and mode)
            public static RawImage FFT(RawImage image, FFT_Mode mode, FFT_Window window)
            {
                int w = image.Descriptor.Width, h = image.Descriptor.Height;
                int pw = 1 << (int)Math.Ceiling(Math.Log2(w)), ph = 1 << (int)Math.Ceiling(Math.Log2(h));
                double[] wx = Window.BlackmanHarris(w), wy = Window.BlackmanHarris(h);
                Complex[][] rows = Enumerable.Range(0, ph).Select(y => new Complex[pw]).ToArray();
                for (int y = 0; y < h; y++)
                {
                    for (int x = 0; x < w; x++)
                    {
                        rows[y][x] = image.Pixels[y * w + x] * wx[x] * wy[y];
                    }
                    Fourier.Forward(rows[y]);
                }
                RawImage result = new RawImage(pw, ph, 32, RawImage.Encoding.IEEE);
                for (int x = 0; x < pw; x++)
                {
                    Complex[] column = rows.Select(row => row[x]).ToArray();
                    Fourier.Forward(column);
                    for (int y = 0; y < ph; y++)
                    {
                        result.Pixels[(y + ph / 2) % ph * pw + (x + pw / 2) % pw] = Math.Pow(column[y].Magnitude, 2);
                    }
                }
                return result;
            }
        }
    }
}
