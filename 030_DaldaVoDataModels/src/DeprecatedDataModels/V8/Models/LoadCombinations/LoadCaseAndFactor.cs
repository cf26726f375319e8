/*
 * Pairs a load case with a scale factor for use in a load combination and produces factored copies
 * of the case's loads. The Get methods build new load objects on each call and leave the case's
 * own loads untouched. Only changes to this pair's own LoadCase and Factor raise
 * PropertiesChangedEvent; the setter makes no subscription to the case, so edits inside it are not
 * forwarded from here.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V8.Models.Loads;
using DaldaVo.DataModels.DeprecatedDataModels.V8.Models.LoadCases;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Models.LoadCombinations
{
    // Aliased inside the namespace: the root DaldaVo.DataModels types of the same name would otherwise win.
    using LoadCase = DaldaVo.DataModels.DeprecatedDataModels.V8.Models.LoadCases.LoadCase;
    internal class LoadCaseAndFactor : IPropertyChanged
    {
        public LoadCaseAndFactor(LoadCase loadCase, double factor)
        {
            LoadCase = loadCase;
            Factor = factor;
        }
        /// <summary>
        /// Used by the JSON deserializer. _loadCase stays null until the LoadCase property is set,
        /// and reading LoadCase before that throws.
        /// </summary>
        [JsonConstructor]
        public LoadCaseAndFactor()
        {

        }
        public event EventHandler<EventArgs>? PropertiesChangedEvent;
        public LoadCase LoadCase
        {
            get
            {
                if (_loadCase == null) throw new NullReferenceException("LoadCase is not instantiated");
                return _loadCase;
            }
            set
            {
                if (value == null) throw new ArgumentNullException("LoadCase");
                if (ReferenceEquals(value, _loadCase)) return;
                _loadCase = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        public double Factor
        {
            get
            {
                return _factor;
            }
            set
            {
                if (value == Factor) return;
                // Accepts any finite value except double.MaxValue. NaN fails the first test,
                // negative infinity the second, and both MaxValue and positive infinity the third.
                // Zero and negative values such as -1 are allowed.
                if (double.IsNaN(value) || value < double.MinValue || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(Factor), $"'{value}' is not a valid input for {nameof(Factor)}");
                _factor = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Reads and renames the referenced case itself, so a rename shows in every combination
        /// that holds the case and is subject to the case's rollback.
        /// </summary>
        public string LoadCaseName
        {
            get
            {
                return LoadCase.Name;
            }
            set
            {
                LoadCase.Name = value;
            }
        }
        private double _factor;
        private LoadCase _loadCase;
        public bool IsLoaded()
        {
            // A zero factor makes the pair unloaded even when the case carries loads.
            if (LoadCase.IsLoaded() && Factor != 0) return true;
            return false;
        }

        public IReadOnlyList<PointLoad> GetPointLoads()
        {
            List<PointLoad> loads = new List<PointLoad>();
            foreach (var load in LoadCase.PointLoads)
            {
                // Forces and moments are scaled, while location and comment are copied. Example:
                // StrongAxisLoad 10 with Factor 1.35 gives 13.5.
                loads.Add(new PointLoad
                {
                    Comment = load.Comment,
                    Location = load.Location,
                    StrongAxisLoad = load.StrongAxisLoad * Factor,
                    StrongAxisMoment = load.StrongAxisMoment * Factor,
                    WeakAxisLoad = load.WeakAxisLoad * Factor,
                    WeakAxisMoment = load.WeakAxisMoment * Factor
                });
            }
            return loads.AsReadOnly();
        }
        public IReadOnlyList<NormalPointLoad> GetNormalPointLoads()
        {
            List<NormalPointLoad> loads = new List<NormalPointLoad>();
            foreach (var load in LoadCase.NormalPointLoads)
            {
                loads.Add(new NormalPointLoad
                {
                    Comment = load.Comment,
                    Location = load.Location,
                    NormalLoad = load.NormalLoad * Factor,
                    StrongAxisEccentricity = load.StrongAxisEccentricity,
                    WeakAxisEccentricity = load.WeakAxisEccentricity,
                });
            }
            return loads.AsReadOnly();
        }
        public IReadOnlyList<DistributedLoad> GetDistributedLoads()
        {
            List<DistributedLoad> loads = new List<DistributedLoad>();
            foreach (var load in LoadCase.DistributedLoads)
            {
                loads.Add(new DistributedLoad()
                {
                    Location = load.Location,
                    Comment = load.Comment,
                    DistributedNormalLoad = load.DistributedNormalLoad * Factor,
                    DistributedStrongAxisLoad = new DistributedLoadValue()
                    {
                        Start = load.DistributedStrongAxisLoad.Start * Factor,
                        End = load.DistributedStrongAxisLoad.End * Factor,
                    },
                    DistributedWeakAxisLoad = new DistributedLoadValue()
                    {
                        Start = load.DistributedWeakAxisLoad.Start * Factor,
                        End = load.DistributedWeakAxisLoad.End * Factor,
                    }
                });
            }
            return loads.AsReadOnly();
        }
    }
}
