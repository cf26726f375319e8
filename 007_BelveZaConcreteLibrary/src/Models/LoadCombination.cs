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
    }
}
