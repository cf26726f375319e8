/*
 * Holds a concrete section's concrete and reinforcement properties as ready-made strings for a
 * summary display. Every value is fixed by the constructor and read back through get-only
 * properties. The stirrup values are optional: they default to null, and their getters turn null
 * into an empty string, so a binding never receives null even when UseStirrups is false.
 */
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Services;
using System.Windows;

namespace BelveZa.Concrete.DesktopUI.Library.Models
{
    public class ConcreteSectionSummerieViewModel
    {
        string _fckTitle;
        string _fck;
        string _cementClass;
        string _concreteAggregate;
        string _longitudinalFyk;
        string _longitudinalEs;
        string _longitudinalType;
        string _longitudinalClass;
        /// <summary>
        /// Stored as given. The stirrup strings below are not checked against it, so a caller may
        /// pass them when this is false or omit them when it is true.
        /// </summary>
        bool _useStirrups;
        string? _stirrupsFyk;
        string? _stirrupsEs;
        string? _stirrupsType;
        string? _stirrupsClass;

        /// <summary>
        /// Only the four stirrup parameters may be omitted; the concrete and longitudinal values
        /// are required positionally and stored without null checks.
        /// </summary>
        public ConcreteSectionSummerieViewModel(string fckTitle, string fck, string cementClass, string concreteAggregate,
            string longitudinalFyk, string longitudinalEs, string longitudinalType, string longitudinalClass,
            bool useStirrups, string? stirrupsFyk = null, string? stirrupsEs = null, string? stirrupsType = null,
            string? stirrupsClass = null)
        {
            _fckTitle = fckTitle;
            _fck = fck;
            _cementClass = cementClass;
            _concreteAggregate = concreteAggregate;
            _longitudinalFyk = longitudinalFyk;
            _longitudinalEs = longitudinalEs;
            _longitudinalType = longitudinalType;
            _longitudinalClass = longitudinalClass;
            _useStirrups = useStirrups;
            _stirrupsFyk = stirrupsFyk;
            _stirrupsEs = stirrupsEs;
            _stirrupsType = stirrupsType;
            _stirrupsClass = stirrupsClass;
        }

        public string fckTitle { get { return _fckTitle; } }
        public string fck { get { return _fck; } }
        public string CementClass { get { return _cementClass; } }

        public string ConcreteAggregate { get { return _concreteAggregate; } }

        public string LongitudinalReinforcementsFyk { get { return _longitudinalFyk; } }
        public string LongitudinalReinforcementsEs { get { return _longitudinalEs; } }
        public string LongitudinalReinforcementsType { get { return _longitudinalType; } }
        public string LongitudinalReinforcementsClass { get { return _longitudinalClass; } }

        public bool UseStirrups { get { return _useStirrups; } }
        /// <summary>
        /// Example: a summary built with useStirrups false and no stirrup arguments returns "" here
        /// and from the three getters below.
        /// </summary>
        public string StirrupsFyk { get { if (_stirrupsFyk == null) return ""; else return _stirrupsFyk; } }
        public string StirrupsEs
        {
            get { if (_stirrupsEs == null) return ""; else return _stirrupsEs; }
        }
        public string StirrupsType
        {
            get { if (_stirrupsType == null) return ""; else return _stirrupsType; }
        }
        public string StirrupsClass
        {
            get { if (_stirrupsClass == null) return ""; else return _stirrupsClass; }
        }
    }
}
