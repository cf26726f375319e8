/*
 * Pairs one load case with a multiplier and produces scaled copies of that case's loads for use in
 * a combination. The constructor assigns LoadCase and then Factor through their setters, so the
 * null check on LoadCase applies from the start. The three Get methods read the case's current
 * load lists at call time. They build new load objects whose force and moment values are
 * multiplied by Factor, so the case's own load values are not altered. Both setters raise
 * PropertiesChangedEvent only on an actual change.
 */
using DaldaVo.Library.Models.Loads;
using DaldaVo.Library.Models.LoadCases;

namespace DaldaVo.Library.Models.LoadCombinations
{
    public class LoadCaseAndFactor
         : IPropertyChanged
    {
        public LoadCaseAndFactor(LoadCase loadCase, double factor)
        {
            // A factor of 0 matches the field's default of 0, so the setter's equality test
            // returns early and stores nothing new.
            LoadCase = loadCase;
            Factor = factor;
        }

        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        LoadCase? _loadCase;
        public LoadCase LoadCase
        {
            get
            {
                // The constructor throws on a null case, so a fully constructed instance always
                // returns a non-null case here.
                if (_loadCase == null) throw new NullReferenceException("LoadCase is not instantiated");

                return _loadCase;
            }
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(LoadCase));
                // Reference equality: assigning the same case again is a no-op and raises no
                // event.
                if (value == _loadCase) return;

                _loadCase = value;

                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        double _factor = 0;
        public double Factor
        {
            get { return _factor; }
            set
            {
                if (value == Factor) return;

                // NaN, negative infinity, double.MaxValue and positive infinity are rejected,
                // while negative and zero factors are allowed. NaN reaches this check because NaN
                // == Factor is always false.
                if (double.IsNaN(value) || value < double.MinValue || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(Factor), $"'{value}' is not a valid input for {nameof(Factor)}");

                _factor = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Reads and writes through to the LoadCase object itself, so renaming here renames the
        /// case for every other holder of the same instance.
        /// </summary>
        public string LoadCaseName
        {
            get { return LoadCase.Name; }
            set { LoadCase.Name = value; }
        }

        /// <summary>
        /// Loaded only when the case carries a non-zero load and the factor is non-zero; a loaded
        /// case with Factor 0 returns false.
        /// </summary>
        public bool IsLoaded()
        {
            if (LoadCase.IsLoaded() && Factor != 0)
                return true;

            return false;
        }

        /// <summary>
        /// Each copy multiplies both forces and moments, so StrongAxisLoad 10 with Factor 1.35
        /// gives 13.5. Location and Comment are carried over unchanged.
        /// </summary>
        public IReadOnlyList<PointLoad> GetPointLoads()
        {
            List<PointLoad> loads = new List<PointLoad>();

            foreach (PointLoad load in LoadCase.PointLoads)
            {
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

        /// <summary>
        /// Only NormalLoad is scaled; the eccentricities stay as given. The moment derived from
        /// them (minus eccentricity times load) therefore scales through the load alone: e 0.05, N
        /// 10 and Factor 1.5 give N 15 and a strong-axis moment of -0.75.
        /// </summary>
        public IReadOnlyList<NormalPointLoad> GetNormalPointLoads()
        {
            List<NormalPointLoad> loads = new List<NormalPointLoad>();

            foreach (NormalPointLoad load in LoadCase.NormalPointLoads)
            {
                loads.Add(new NormalPointLoad
                {
                    Comment = load.Comment,
                    Location = load.Location,
                    NormalLoad = load.NormalLoad * Factor,
                    StrongAxisEccentricity = load.StrongAxisEccentricity,
                    WeakAxisEccentricity = load.WeakAxisEccentricity
                });
            }

            return loads.AsReadOnly();
        }

        public IReadOnlyList<DistributedLoad> GetDistributedLoads()
        {
            List<DistributedLoad> loads = new List<DistributedLoad>();

            foreach (DistributedLoad load in LoadCase.DistributedLoads)
            {
                // Location is assigned by reference, so the copy and the case's load share one
                // DistributedLoadLocation. The two DistributedLoadValue objects are new, with
                // Start and End each scaled: 2 to 4 with Factor 1.5 becomes 3 to 6.
                loads.Add(new DistributedLoad
                {
                    Location = load.Location,
                    Comment = load.Comment,
                    DistributedNormalLoad = load.DistributedNormalLoad * Factor,
                    NormalloadStrongAxisEccentricity = load.NormalloadStrongAxisEccentricity,
                    NormalloadWeakAxisEccentricity = load.NormalloadWeakAxisEccentricity,
                    DistributedStrongAxisLoad = new DistributedLoadValue
                    {
                        Start = load.DistributedStrongAxisLoad.Start * Factor,
                        End = load.DistributedStrongAxisLoad.End * Factor
                    },
                    DistributedWeakAxisLoad = new DistributedLoadValue
                    {
                        Start = load.DistributedWeakAxisLoad.Start * Factor,
                        End = load.DistributedWeakAxisLoad.End * Factor
                    }
                });
            }

            return loads.AsReadOnly();
        }
    }
}
