/*
 * Groups four lists of wall loads under a name and filters each list against a given wall through
 * that wall's validity predicates. The lists can only be replaced during object initialization.
 * Clone builds an independent copy by writing to JSON and reading it back with the same options.
 */
using CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V2.Services;

namespace CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V2.Models
{
    internal class LoadCombination
    {
        private List<UniformLoad> _uniformLoads = new();
        private List<PointLoad> _pointLoads = new();
        private List<StringerFxLoad> _stringerFxLoads = new();
        private List<StringerFyLoad> _stringerFyLoads = new();

        public LoadCombination(string name)
        {
            Name = name;
        }
        public string Name { get; init; }

        public IEnumerable<UniformLoad> UniformLoads
        {
            get => _uniformLoads;
            // Every list property follows this rule. A null value throws, and the same instance as
            // the current field is left in place. Any other sequence is copied into a new list, so
            // the caller's collection is not shared.
            init
            {
                if (value == null) throw new ArgumentNullException(nameof(UniformLoads));
                if (value == _uniformLoads) return;
                _uniformLoads = value.ToList();
            }
        }

        public IEnumerable<PointLoad> PointLoads
        {
            get => _pointLoads;
            init
            {
                if (value == null) throw new ArgumentNullException(nameof(PointLoads));
                if (value == _pointLoads) return;
                _pointLoads = value.ToList();
            }
        }

        public IEnumerable<StringerFxLoad> StringerFxLoads
        {
            get => _stringerFxLoads;
            init
            {
                if (value == null) throw new ArgumentNullException(nameof(StringerFxLoads));
                if (value == _stringerFxLoads) return;
                _stringerFxLoads = value.ToList();
            }
        }
        public IEnumerable<StringerFyLoad> StringerFyLoads
        {
            get => _stringerFyLoads;
            init
            {
                if (value == null) throw new ArgumentNullException(nameof(StringerFyLoads));
                if (value == _stringerFyLoads) return;
                _stringerFyLoads = value.ToList();
            }
        }

        /// <summary>
        /// Each GetValid... call returns a new list of the loads the given wall accepts; rejected
        /// loads stay stored.
        /// </summary>
        public List<UniformLoad> GetValidUniformLoads(CyveVikWallDataModel wall)
        {
            return UniformLoads.Where(item => wall.IsUniformLoadValid(item)).ToList();
        }

        public List<PointLoad> GetValidPointLoads(CyveVikWallDataModel wall)
        {
            return PointLoads.Where(item => wall.IsPointLoadValid(item)).ToList();
        }

        public List<StringerFxLoad> GetValidStringerFxLoads(CyveVikWallDataModel wall)
        {
            return StringerFxLoads.Where(item => wall.IsStringerFxLoadValid(item)).ToList();
        }

        public List<StringerFyLoad> GetValidStringerFyLoads(CyveVikWallDataModel wall)
        {
            return StringerFyLoads.Where(item => wall.IsStringerFyLoadValid(item)).ToList();
        }

        public LoadCombination Clone()
        {
            // The copy holds new load objects and shares no lists with this instance. Name comes
            // back through the constructor parameter, and a deserialization that yields null
            // throws.
            return JsonService.ConvertToModel<LoadCombination>(JsonService.ConvertToJson(this));
        }
    }
}
