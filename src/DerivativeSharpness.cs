using System.Text;

using RENDARIO.Applications.AIA.AutoFocus.Sharpness;
using RENDARIO.Applications.AIA.AutoFocus.Filters;
using Rendario.Imaging;

namespace RENDARIO.Applications.AIA.AutoFocus.SharpnessLib
{
    /// <summary>
    /// Scores focus as the variance of the Sobel edge response after noise filtering; a sharper
    /// image gives a wider spread of edge strength and so a larger value.
    /// </summary>
    public class DerivativeSharpness : BaseSharpness
    {
        public DerivativeSharpness()
            : base("Variance of derivative (Sobel filter)")
        {
            PreProcessors.AddFilter(new NoiseFilter());
        }

        /// <summary>
        /// If the pre-processor result is not a RawImage, the unfiltered input is scored instead.
        /// </summary>
        public override double Calculate(RawImage image)
        {
            // pre-process image
            RawImage tempImage = PreProcessors.ApplyFilter(image) as RawImage;

            // calculate sharpness
            double sharpness = CalcSharp(tempImage ?? image);

            // return calculated sharpness
            return sharpness;
        }
        private double CalcSharp(RawImage sourceImage)
        {
            // convert the unsigned short image to a float image
            RawImage image = Ripl.Conversions.Recode(sourceImage, 32, RawImage.Encoding.IEEE);

            // now calculate the mean pixel value of the float image 
            double mean = Ripl.Statistics.Mean(image);

            // subtract the mean from the image pixels
            image = Ripl.Basic.Subtract(image, mean);

            // filter calculation of derivative
            RawImage derImage = Ripl.Filters.Sobel(image);

            // calculate mean of filter output
            double meanDerivative = Ripl.Statistics.Mean(derImage);

            // sum the squared image pixels
            double sumSquare = Ripl.Statistics.SumSquares(derImage);

            // number of pixels in filtered image
            double numPixels = derImage.Descriptor.Width * derImage.Descriptor.Height;

            // calculate image variance
            double variance = (sumSquare / numPixels) - (meanDerivative * meanDerivative);

            // Variance as mean of squares minus squared mean; for example, responses 1 and 3 give
            // (1+9)/2 - 2*2 = 1.
            return variance;
        }

    }
}
