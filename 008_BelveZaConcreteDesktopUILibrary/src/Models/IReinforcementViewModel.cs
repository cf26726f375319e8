/*
 * Reinforcement view model exposing its Size and an internal text description for a given section.
 */
using BelveZa.Concrete.Library.Models.ConcreteSections;
using GarveZa.Library;

namespace BelveZa.Concrete.DesktopUI.Library.Models
{
    public interface IReinforcementViewModel
    {
        public double Size { get; }
        internal string GetRebarLayerDescription(IConcreteSection concreteBeam);
    }
}
