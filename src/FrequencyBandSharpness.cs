using System.Text;

using Rendario.Imaging;
using Rendario.Imaging.RIPL;
using RENDARIO.Applications.AIA.AutoFocus.Sharpness;
using RENDARIO.Applications.AIA.AutoFocus.Filters;


namespace RENDARIO.Applications.AIA.AutoFocus.SharpnessLib
{
    /// <summary>
    /// Scores focus as the sum of the radially averaged FFT profile over a middle band of
    /// frequencies.
    /// </summary>
    public class FrequencyBandSharpness:BaseSharpness
    {
        public FrequencyBandSharpness()
            : base("Sum of frequency band")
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

            // Removing the mean keeps the zero-frequency term from swamping the band; the return
            // value is not assigned, so this relies on the subtraction acting on floatImage.
            Ripl.Basic.Subtract(floatImage, sourceMean);

            // take FFT of image
            double[] freqProfile = Ripl.Statistics.CircularAverage(
                Ripl.Transforms.FFT(floatImage, FFT_Mode.POwerOfTwo, FFT_Window.MinHolder), 1.0);

            // set the window boundaries
            int win1 = 2;
            // Band runs from index 2 to half the profile length inclusive; for a 64-entry profile
            // that is indices 2 to 32.
            int win2 = freqProfile.Length / 2;

            // initialize sum
            double vSum = 0.0;
            for (int i = 0; i < freqProfile.Length; i++)
            {
                if (i >= win1 && i <= win2)
                {
                    vSum += freqProfile[i];
                }
            }

            return vSum;
        }


    }
}
