/*
 * Checks the three measures on synthetic 64x64 images: each must score a scene above its 5x5
 * box-blurred copy and score a flat image with one hot pixel at exactly 0, and DerivativeSharpness
 * must still give a positive score when its pre-processing returns a string instead of an image.
 */
using System;
using System.Linq;

using Rendario.Imaging;
using RENDARIO.Applications.AIA.AutoFocus.Filters;
using RENDARIO.Applications.AIA.AutoFocus.Sharpness;
using RENDARIO.Applications.AIA.AutoFocus.SharpnessLib;
using Xunit;

namespace RENDARIO.Applications.AIA.AutoFocus.Tests
{
    public class SharpnessTests
    {
        /// <summary>
        /// The same three instances serve every theory case, so any state a measure keeps carries
        /// over between tests.
        /// </summary>
        public static TheoryData<BaseSharpness> Measures =
            new TheoryData<BaseSharpness> { new DerivativeSharpness(), new FrequencyBandSharpness(), new ScaledFrequencySharpness() };

        // a 64x64 16-bit image whose pixel (x, y) is value(x, y)
        private static RawImage Image(Func<int, int, double> value)
        {
            RawImage image = new RawImage(64, 64, 16, RawImage.Encoding.Unsigned);
            for (int i = 0; i < image.Pixels.Length; i++)
            {
                image.Pixels[i] = value(i % 64, i / 64);
            }
            return image;
        }

        // a slope, a large soft shape and fine waves
        private static double Scene(int x, int y)
        {
            // The sin(x + y) term repeats about every 6.3 pixels along x, fine enough for a 5x5
            // blur to damp, while sin(y / 10) repeats only every 63 rows.
            return 1000 + 10 * x + 300 * Math.Sin(y / 10.0) + 200 * Math.Sin(x + y);
        }

        private static RawImage HotPixel()
        {
            return Image((x, y) => x == 30 && y == 30 ? 60000 : 1000);
        }

        [Theory]
        [MemberData(nameof(Measures))]
        public void SharpSceneScoresAboveBlurredScene(BaseSharpness measure)
        {
            double sharp = measure.Calculate(Image(Scene));
            // 5x5 box blur
            double blurred = measure.Calculate(Image((x, y) => Enumerable.Range(0, 25).Average(i => Scene(x + i % 5 - 2, y + i / 5 - 2))));
            Assert.True(sharp > blurred);
        }

        [Theory]
        [MemberData(nameof(Measures))]
        public void FlatImageWithHotPixelScoresZero(BaseSharpness measure)
        {
            Assert.Equal(0, measure.Calculate(HotPixel()));
        }

        private class NoImage : IFilter
        {
            public object ApplyFilter(object input)
            {
                return "no image";
            }
        }

        [Fact]
        public void DerivativeScoresUnfilteredInputWhenPreProcessingGivesNoImage()
        {
            DerivativeSharpness measure = new DerivativeSharpness();
            // The chain's result is now the string from NoImage, so Calculate must cope with a
            // result that is not a RawImage.
            measure.PreProcessors.AddFilter(new NoImage());
            Assert.True(measure.Calculate(HotPixel()) > 0);
        }
    }
}
