/*
 * A gene holding a list of allowed values and one current value picked from it, with options of
 * each supported type boxed into objects.
 */
namespace PolyOptimization.GeneticOptimization.Models
{
    public class Parameter
    {
        public List<object> ParameterOptions { get; set; } = new List<object>();
        Random random = new Random();

        public Parameter(List<double> parameterOptions) : this(parameterOptions.Cast<object>().ToList())
        {
        }

        public Parameter(List<int> parameterOptions) : this(parameterOptions.Cast<object>().ToList())
        {
        }

        public Parameter(List<double?> parameterOptions) : this(parameterOptions.Cast<object>().ToList())
        {
        }

        public Parameter(List<string> parameterOptions) : this(parameterOptions.Cast<object>().ToList())
        {
        }

        public Parameter(List<bool> parameterOptions) : this(parameterOptions.Cast<object>().ToList())
        {
        }

        /// <summary>
        /// An empty options list makes the indexer throw ArgumentOutOfRangeException, because
        /// Next(0) returns 0.
        /// </summary>
        public Parameter(List<object> parameterOptions)
        {
            ParameterOptions = parameterOptions;

            Value = ParameterOptions[random.Next(ParameterOptions.Count)];
        }

        public object Value { get; set; }
        public int NumberOfOptions => ParameterOptions.Count;

        /// <summary>
        /// IndexOf compares with Equals, so boxed numbers match by value; a value absent from the
        /// options gives -1.
        /// </summary>
        internal int GetCurrentIndexOfValue()
        {
            return ParameterOptions.IndexOf(Value);
        }

        /// <summary>
        /// May pick the current value again, which leaves the gene unchanged.
        /// </summary>
        internal void RandomMutation()
        {
            Value = ParameterOptions[random.Next(ParameterOptions.Count)];
        }

        public override string ToString()
        {
            return Value?.ToString() ?? "null";
        }

        /// <summary>
        /// The copy gets its own options list holding the same items, and its random initial value
        /// is overwritten with this one.
        /// </summary>
        internal Parameter ShallowCopy()
        {
            var p = new Parameter(new List<object>(ParameterOptions));
            p.Value = Value;
            return p;
        }
    }
}
