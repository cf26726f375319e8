/*
 * Holds a named load combination as four lists: uniform, point, stringer Fx and stringer Fy loads.
 * Each list is exposed as IEnumerable and filled through an init setter that rejects null and
 * stores its own copy. The GetValid methods filter a list against a Wall and return a new list,
 * leaving the stored one unchanged. Clone builds a separate instance by writing this object to
 * JSON through JsonService and reading it back.
 */
using CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V1.Services;

namespace CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V1.Models
{
    internal class LoadCombination
    {
        private List<UniformLoad> _uniformLoads = new List<UniformLoad>();
        private List<PointLoad> _pointLoads = new List<PointLoad>();
        private List<StringerFxLoad> _stringerFxLoads = new List<StringerFxLoad>();
        private List<StringerFyLoad> _stringerFyLoads = new List<StringerFyLoad>();

        /// <summary>
        /// This is the only constructor, so every creator, including deserialization in Clone, must
        /// supply the name. All four load lists start empty.
        /// </summary>
        public LoadCombination(string name)
        {
            Name = name;
        }

        public string Name { get; init; }
        public IEnumerable<UniformLoad> UniformLoads
        {
            get => _uniformLoads;
            init
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(UniformLoads));
                }
                // Assigning the backing list back to itself skips a needless ToList. Any other
                // sequence is copied, so later changes to the caller's collection do not reach
                // this instance.
                if (ReferenceEquals(value, _uniformLoads))
                {
                    return;
                }
                _uniformLoads = value.ToList();
            }
        }
        public IEnumerable<PointLoad> PointLoads
        {
            get => _pointLoads;
            init
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(PointLoads));
                }
                if (ReferenceEquals(value, _pointLoads))
                {
                    return;
                }
                _pointLoads = value.ToList();
            }
        }
        public IEnumerable<StringerFxLoad> StringerFxLoads
        {
            get => _stringerFxLoads;
            init
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(StringerFxLoads));
                }
                if (ReferenceEquals(value, _stringerFxLoads))
                {
                    return;
                }
                _stringerFxLoads = value.ToList();
            }
        }
        public IEnumerable<StringerFyLoad> StringerFyLoads
        {
            get => _stringerFyLoads;
            init
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(StringerFyLoads));
                }
                if (ReferenceEquals(value, _stringerFyLoads))
                {
                    return;
                }
                _stringerFyLoads = value.ToList();
            }
        }
        /// <summary>
        /// Keeps the uniform loads that the wall's IsUniformLoadValid accepts, in stored order, as
        /// a new list. An empty result means none passed.
        /// </summary>
        internal List<UniformLoad> GetValidUniformLoads(Wall wall)
        {
            return UniformLoads.Where(item => wall.IsUniformLoadValid(item)).ToList();
        }

        internal List<PointLoad> GetValidPointLoads(Wall wall)
        {
            return PointLoads.Where(item => wall.IsPointLoadValid(item)).ToList();
        }

        internal List<StringerFxLoad> GetValidStringerFxLoads(Wall wall)
        {
            return StringerFxLoads.Where(item => wall.IsStringerFxLoadValid(item)).ToList();
        }

        internal List<StringerFyLoad> GetValidStringerFyLoads(Wall wall)
        {
            return StringerFyLoads.Where(item => wall.IsStringerFyLoadValid(item)).ToList();
        }
        /// <summary>
        /// The JSON round trip yields an instance that shares no list or load objects with this
        /// one. ConvertToModel throws if the JSON reads back as null.
        /// </summary>
        internal LoadCombination Clone()
        {
            // Not super performant but no stress for this amound of data
            return JsonService.ConvertToModel<LoadCombination>(JsonService.ConvertToJson(this));
        }
    }
}
