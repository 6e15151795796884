/*
 * Scores sharpness from frequency content: the noise-filtered image is recoded to 32-bit float,
 * its mean is taken, and its FFT is reduced to a radial profile by circular averaging. Each
 * profile bin is weighted by the square root of its index. The weighted sum over a middle band of
 * bins is then divided by the weighted sum over all bins.
 */
using System;
using System.Text;

using Rendario.Imaging;
using Rendario.Imaging.RIPL;
using RENDARIO.Applications.AIA.AutoFocus.Sharpness;
using RENDARIO.Applications.AIA.AutoFocus.Filters;


namespace RENDARIO.Applications.AIA.AutoFocus.SharpnessLib
{
    public class ScaledFrequencySharpness : BaseSharpness
    {
        public ScaledFrequencySharpness()
            : base("Normalized sum of frequency bands scaled by Sqrt(freq)")
        {
            PreProcessors.AddFilter(new NoiseFilter());
        }

        public override double Calculate(RawImage image)
        {
            // pre-process image
            RawImage tempImage = PreProcessors.ApplyFilter(image) as RawImage;

            // convert the unsigned short image to a float image
            RawImage floatImage = Ripl.Conversions.Recode(tempImage, 32, RawImage.Encoding.IEEE);

            // now calculate the mean pixel value of the float image 
            double sourceMean = Ripl.Statistics.Mean(floatImage);

            Ripl.Basic.Subtract(floatImage, sourceMean);

            // take FFT of image
            double[] freqProfile = Ripl.Statistics.CircularAverage(
                Ripl.Transforms.FFT(floatImage, FFT_Mode.POwerOfTwo, FFT_Window.MinHolder), 1.0);

            // set the window boundaries
            int win1 = 3;
            // With a 64-bin profile, win2 is 32, so bins 3 through 32 inclusive count toward vSum.
            int win2 = freqProfile.Length / 2;

            double totalSum = 0;
            double vSum = 0.0;
            double[] fp = new double[freqProfile.Length];
            for (int i = 0; i < fp.Length; i++)
            {
                // Bin 0 gets weight Math.Sqrt(0) = 0, so it adds nothing; bin 4 with value 10 adds
                // 20.
                fp[i] = freqProfile[i] * Math.Sqrt(i);
                
                totalSum += fp[i];
                if (i >= win1 && i <= win2)
                {
                    vSum += fp[i];
                }
            }

            // now get normalized values
            double normVal = 0;
            // A zero or negative total returns 0 instead of dividing.
            if (totalSum > 0)
            {
                normVal = vSum / totalSum;
            }

            return normVal;
        }
    }
}
