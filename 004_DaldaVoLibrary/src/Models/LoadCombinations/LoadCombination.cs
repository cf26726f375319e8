/*
 * Holds an ordered collection of factored load cases plus imperfection and duration settings, and
 * flattens the factored loads of all its entries into single lists. Changes raised by the entry
 * collection are forwarded through this object's PropertiesChangedEvent with the original sender.
 * A listener attached to the combination therefore hears about edits inside the collection as well
 * as edits to its own properties. Derived combinations raise the same event through
 * InvokePropertiesChanged.
 */
using DaldaVo.Library.Models.Enums;
using DaldaVo.Library.Models.Loads;

namespace DaldaVo.Library.Models.LoadCombinations
{
    public class LoadCombination
         : IPropertyChanged
    {
        public LoadCombination()
        {
            // Routes through the setter so the collection's change event is subscribed from the
            // start.
            LoadCasesAndFactors = new PropertyChangedCollection<LoadCaseAndFactor>();
        }

        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        string _name = "Load combination 1";
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // The equality test runs before validation, so setting the current name again
                // returns quietly.
                if (value == Name) return;

                // Both null and the empty string are rejected with ArgumentNullException;
                // whitespace-only names pass.
                if (string.IsNullOrEmpty(value)) throw new ArgumentNullException(nameof(Name));

                _name = value;

                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        PropertyChangedCollection<LoadCaseAndFactor>? _loadCasesAndFactors = null;
        public PropertyChangedCollection<LoadCaseAndFactor> LoadCasesAndFactors
        {
            get
            {
                if (_loadCasesAndFactors == null) throw new NullReferenceException("LoadCasesAndFactors is not instantiated");

                return _loadCasesAndFactors;
            }
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(LoadCasesAndFactors));
                if (value == _loadCasesAndFactors) return;

                // Detaching from the old collection before replacing it stops edits to the
                // discarded collection from still raising this object's event.
                if (_loadCasesAndFactors != null) LoadCasesAndFactors.PropertiesChangedEvent -= LoadCasesAndFactors_PropertiesChangedEvent; ;

                _loadCasesAndFactors = value;

                LoadCasesAndFactors.PropertiesChangedEvent += LoadCasesAndFactors_PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        ImperfectionType _imperfection = ImperfectionType.StrongAxis;
        public ImperfectionType Imperfection
        {
            get { return _imperfection; }
            set
            {
                if (value == Imperfection) return;

                _imperfection = value;

                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// No range check is made, so any double, including 0, is stored.
        /// </summary>
        double _imperfectionFactor = 400;
        public double ImperfectionFactor
        {
            get { return _imperfectionFactor; }
            set
            {
                if (value == ImperfectionFactor) return;

                _imperfectionFactor = value;

                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public LoadDuration? _loadDuration = null;
        public LoadDuration? LoadDuration
        {
            get { return _loadDuration; }
            set
            {
                if (value == _loadDuration) return;

                _loadDuration = value;

                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool IsLoaded()
        {
            // True as soon as one entry is loaded; an empty collection gives false.
            if (LoadCasesAndFactors.Any(item => item.IsLoaded())) return true;

            return false;
        }

        /// <summary>
        /// Concatenates each entry's factored copies in collection order. Loads at the same
        /// location from different entries stay separate items and are not summed: two entries each
        /// with one point load at 2.0 give a list of two.
        /// </summary>
        public IReadOnlyList<PointLoad> GetPointLoads()
        {
            List<PointLoad> loads = new List<PointLoad>();

            foreach (LoadCaseAndFactor load in LoadCasesAndFactors)
            {
                loads.AddRange(load.GetPointLoads());
            }

            return loads.AsReadOnly();
        }

        public IReadOnlyList<NormalPointLoad> GetNormalPointLoads()
        {
            List<NormalPointLoad> loads = new List<NormalPointLoad>();

            foreach (LoadCaseAndFactor load in LoadCasesAndFactors)
            {
                loads.AddRange(load.GetNormalPointLoads());
            }

            return loads.AsReadOnly();
        }

        public IReadOnlyList<DistributedLoad> GetDistributedLoads()
        {
            List<DistributedLoad> loads = new List<DistributedLoad>();

            foreach (LoadCaseAndFactor load in LoadCasesAndFactors)
            {
                loads.AddRange(load.GetDistributedLoads());
            }

            return loads.AsReadOnly();
        }

        /// <summary>
        /// C# lets only the declaring class invoke an event, so subclasses such as
        /// SLSLoadCombination call this to raise PropertiesChangedEvent.
        /// </summary>
        protected void InvokePropertiesChanged(object? sender, EventArgs e)
        {
            PropertiesChangedEvent?.Invoke(sender, e);
        }

        /// <summary>
        /// Passes the inner sender on unchanged, so handlers can tell which nested object changed.
        /// </summary>
        private void LoadCasesAndFactors_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            PropertiesChangedEvent?.Invoke(sender, e);
        }
    }
}
