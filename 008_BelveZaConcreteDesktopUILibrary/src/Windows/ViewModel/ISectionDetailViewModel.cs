/*
 * Abstract base for section detail view models. It holds one section; subclasses add the rows for
 * their shape's geometry, while the base supplies rows for area, weight and perimeter and one row
 * per longitudinal bar, all formatted in the current display units.
 */
using MigraDocCore.DocumentObjectModel;
using static BelveZa.Concrete.DesktopUI.Library.Services.UnitService;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Reinforcement;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.DesktopUI.Library.Windows.ViewModel;

public abstract class ISectionDetailViewModel
{
    /// <summary>
    /// Implementations return title, symbol and value rows for their own shape.
    /// </summary>
    public abstract List<SectionDetailListItemViewModel> GetSectionGeometri();
    public ISectionDetailViewModel(IConcreteSection section)
    {
        Section = section;
    }

    public IConcreteSection Section { get; }

    public List<SectionDetailListItemViewModel> GetBaseSectionParameters()
    {
        // The capacity of 3 matches the three rows added.
        var detailList = new List<SectionDetailListItemViewModel>(3)
        {
            new SectionDetailListItemViewModel(
                "Sectional area",
                "A_{c}",
                 AreaConverter.GetDisplayString(Section.Ac, showUnits:true)),
            new SectionDetailListItemViewModel(
                "Weight",
                "G",
                SelfWeightConverter.GetDisplayString(Section.G,showUnits:true)),
            new SectionDetailListItemViewModel(
                "Perimeter of concrete cross-section",
                "u",
                 GeometryConverter.GetDisplayString(Section.u,showUnits:true))
        };

        return detailList;
    }

    public List<LongitudinalReinforcementDetailListItemViewModel> GetLongitudinalReinforcementsGeometri()
    {
        List<LongitudinalReinforcementDetailListItemViewModel> reinforcements = new();
        // One row per bar, in the section's order. Values carry no unit suffix, and each row keeps
        // the bar itself so it can be rebuilt later.
        foreach (LongitudinalReinforcement r in Section.LongitudinalReinforcements)
        {
            reinforcements.Add(new LongitudinalReinforcementDetailListItemViewModel(
               GeometryConverter.GetDisplayString(r.yPosition),
               GeometryConverter.GetDisplayString(r.zPosition),
               GeometryConverter.GetDisplayString(r.Rebar.NominelDiameter),
               AreaConverter.GetDisplayString(r.Rebar.As),
               r.ConfinedReinforcementForCompressionMethod,
               r.UseInCompression,
               r
               ));
        }
        return reinforcements;
    }

    /// <summary>
    /// Returns the value of larger magnitude when both have the same sign: for -30 and -50 it
    /// returns -50, and for 20 and 35 it returns 35. Mixed signs, or Mcr equal to zero, throw.
    /// </summary>
    private double GetMEdForCracked(double MEd, double Mcr)
    {
        if (MEd < 0 && Mcr < 0)
        {
            return Math.Min(MEd, Mcr);
        }
        else if (MEd >= 0 && Mcr > 0)
        {
            return Math.Max(MEd, Mcr);
        }
        else
        {
            throw new Exception();
        }
    }
}
