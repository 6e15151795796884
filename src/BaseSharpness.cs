using Rendario.Imaging;
using RENDARIO.Applications.AIA.AutoFocus.Filters;

namespace RENDARIO.Applications.AIA.AutoFocus.Sharpness
{
    /// <summary>
    /// A focus measure: scores how sharp an image is after running it through the pre-processors.
    /// </summary>
    public abstract class BaseSharpness
    {
        protected BaseSharpness(string name)
        {
            Name = name;
            PreProcessors = new FilterChain();
        }

        public string Name { get; private set; }

        public FilterChain PreProcessors { get; private set; }

        public abstract double Calculate(RawImage image);
    }
}
