/*
 * Immutable named load case; the name is set once in the constructor.
 */
namespace MeltaZo.Library.Models
{
    public class LoadCase
    {
        public LoadCase(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
