namespace BelveZa.Concrete.Library.Models
{
    /// <summary>
    /// Named load combination; the name is its display text.
    /// </summary>
    public class LoadCombination
    {
        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// The shared views and report strings take BelveZa.Library's load combination; it carries the same name.
        /// </summary>
        public static implicit operator BelveZa.Library.Models.LoadCombination?(LoadCombination? loadCombination)
        {
            return loadCombination == null ? null : new BelveZa.Library.Models.LoadCombination { Name = loadCombination.Name };
        }
    }
}
