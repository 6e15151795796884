using System.Collections.Generic;
using System.Linq;

namespace RENDARIO.Applications.AIA.AutoFocus.Filters
{
    /// <summary>
    /// A pre-processor: takes an image, or the filter before's result, and returns its own.
    /// </summary>
    public interface IFilter
    {
        object ApplyFilter(object input);
    }

    /// <summary>
    /// Runs its filters in the order added, each on the result of the one before, and returns the
    /// last result (the input itself when there are no filters).
    /// </summary>
    public class FilterChain
    {
        private readonly List<IFilter> filters = new List<IFilter>();

        public void AddFilter(IFilter filter)
        {
            filters.Add(filter);
        }

        public object ApplyFilter(object input)
        {
            return filters.Aggregate(input, (result, filter) => filter.ApplyFilter(result));
        }
    }
}
