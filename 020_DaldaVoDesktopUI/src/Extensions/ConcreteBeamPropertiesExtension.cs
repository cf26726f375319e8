using BelveZa.Concrete.DesktopUI.Library.Enums;
using BelveZa.Concrete.DesktopUI.Library.Helpers;
using BelveZa.Concrete.DesktopUI.Library.Models;
using BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.Enums;
using DaldaVo.Library.Models.Materials.Concrete;
using DaldaVo.Library.Services;
using DaldaVo.Library.Services.MaterialServices;
using System;
using System.Collections.Generic;

using static BelveZa.Concrete.DesktopUI.Library.Services.ConcreteAssetHelper;
using CollectionExtensions = DaldaVo.Library.Extensions.CollectionExtensions;
using System.Collections.ObjectModel;

namespace DaldaVo.DesktopUI.Extensions;

/// <summary>
/// Maps column, beam and wall property models to the view models used for drawings and summaries,
/// picking the mapping by runtime type.
/// </summary>
internal static class ConcreteBeamPropertiesExtension
{
    /// <summary>
    /// One shared service instance serves every conversion in this class.
    /// </summary>
    private static readonly ConcreteService _concreteServices = ConcreteService.GetInstance();

    /// <summary>
    /// Gets the concrete view model based on type.
    /// </summary>
    internal static IConcreteViewModel GetConcreteViewModel(this ConcreteColumnProperties beamProperties)
    {
        // Cases are tested top to bottom, and each call binds to the more specific private
        // overload, so there is no recursion. Any other property type throws
        // NotSupportedException.
        switch (beamProperties)
        {
            case RectangularConcreteColumnProperties columnProperties:
                return columnProperties.GetConcreteViewModel();
            case RectangularConcreteBeamProperties beamProperties1:
                return beamProperties1.GetConcreteViewModel();
            case RoundConcreteColumnProperties columnProperties:
                return columnProperties.GetConcreteViewModel();
            case ConcreteWallProperties columnProperties:
                return columnProperties.GetConcreteViewModel();
            default:
                throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Without a model, this falls back to a temporary model on the default design code, so the
    /// summary then uses that code rather than the caller's.
    /// </summary>
    internal static ConcreteBeamSummerieViewModel GetConcreteBeamSummerieViewModel(this ConcreteColumnProperties beamProperties, DaldaVoModel model)
    {
        if (model is null)
            return beamProperties.GetConcreteBeamSummerieViewModel();

        // The section comes from the model but the drawing comes from beamProperties, so both must
        // describe the same member.
        var concrete = _concreteServices.GetConcreteSection(model);
        var concreteView = beamProperties.GetConcreteViewModel();
        return ConcreteBeamSummerieHelper.GetConcreteBeamSummerieViewModel(concreteView, concrete);
    }

    internal static ConcreteBeamSummerieViewModel GetConcreteBeamSummerieViewModel(this ConcreteColumnProperties beamProperties)
    {
        // The throwaway model only wraps these properties so the service can build a section under
        // the default design code.
        var model = new DaldaVoModel(DesignCode.DefaultDesignCode)
        {
            ColumnProperties = beamProperties
        };

        var concrete = _concreteServices.GetConcreteSection(model);
        var concreteView = beamProperties.GetConcreteViewModel();
        return ConcreteBeamSummerieHelper.GetConcreteBeamSummerieViewModel(concreteView, concrete);
    }

    internal static ConcreteSectionSummerieViewModel GetConcreteSectionSummerieViewModel(this ConcreteColumnProperties beamProperties, DaldaVoModel model)
    {
        // beamProperties is used only in this fallback. Otherwise the section depends on the model
        // alone.
        if (model is null)
            return beamProperties.GetConcreteSectionSummerieViewModel();

        var concrete = _concreteServices.GetConcreteSection(model);
        return ConcreteSectionSummerieHelper.GetConcreteSectionViewModel(concrete);
    }

    internal static ConcreteSectionSummerieViewModel GetConcreteSectionSummerieViewModel(this ConcreteColumnProperties beamProperties)
    {
        var model = new DaldaVoModel(DesignCode.DefaultDesignCode)
        {
            ColumnProperties = beamProperties
        };

        var concrete = _concreteServices.GetConcreteSection(model);
        return ConcreteSectionSummerieHelper.GetConcreteSectionViewModel(concrete);
    }

    /// <summary>
    /// Gets the concrete view model based on type.
    /// </summary>
    private static CircularConcreteViewModel GetConcreteViewModel(this RoundConcreteColumnProperties beamProperties)
    {
        // With no stirrups the view still gets drawable defaults of 0.008 and 0.2, and
        // showStirrups false keeps them hidden.
        return new CircularConcreteViewModel(
            beamProperties.Diameter,
            beamProperties.Cover,
            stirrupsDiameter: beamProperties.Stirrups?.Diameter ?? 0.008,
            stirrupsSpacing: beamProperties.Stirrups?.Spacing ?? 0.2,
            showStirrups: beamProperties.Stirrups is not null,
            new ReinforcementViewModel(
            amount: beamProperties.NumberRebars,
            diameter: beamProperties.RebarDiameter,
            distanceFromEdge: 0,
            spacing: true),
            _concreteServices.GetStirrupsMaterialCanvasName(beamProperties),
            beamProperties.ConcreteStrengthClass.AggregateSize,
            _concreteServices.GetReinforcementMaterial(beamProperties.LongitudinalReinforcement).CanvasName == "Custom"
            ? "ϕ" : _concreteServices.GetReinforcementMaterial(beamProperties.LongitudinalReinforcement).CanvasName);
    }

    /// <summary>
    /// Gets the concrete view model based on type.
    /// </summary>
    private static ColumnConcreteViewModel GetConcreteViewModel(this RectangularConcreteColumnProperties beamProperties)
    {
        return new ColumnConcreteViewModel(
            beamProperties.Depth,
            beamProperties.Width,
            beamProperties.Cover,
            stirrupsDiameter: beamProperties.Stirrups?.Diameter ?? 0.008,
            stirrupsSpacing: beamProperties.Stirrups?.Spacing ?? 0.2,
            new ReinforcementGroupViewModel(amount: beamProperties.NumberOfTopAndBottomRebars, diameter: beamProperties.TopAndBottomRebarDiameter),
             new ReinforcementGroupViewModel(beamProperties.NumberOfSideRebars, beamProperties.SideRebarDiameter),
             new ReinforcementGroupViewModel(4, beamProperties.CornerRebarDiameter),
              beamProperties.Stirrups is not null,
              _concreteServices.GetStirrupsMaterialCanvasName(beamProperties),
            beamProperties.ConcreteStrengthClass.AggregateSize,
            _concreteServices.GetReinforcementMaterial(beamProperties.LongitudinalReinforcement).CanvasName == "Custom"
            ? "ϕ" : _concreteServices.GetReinforcementMaterial(beamProperties.LongitudinalReinforcement).CanvasName);
    }

    private static RectangularConcreteViewModel GetConcreteViewModel(this RectangularConcreteBeamProperties beamProperties)
    {
        // A default Stirrups object supplies diameter and spacing when none are set. Whether
        // stirrups are drawn still follows the original null check below.
        var stirrups = beamProperties.Stirrups ?? new Stirrups();
        return new RectangularConcreteViewModel(
            beamProperties.Depth,
            beamProperties.Width,
            beamProperties.CoverTop,
            beamProperties.CoverBottom,
            beamProperties.CoverSides,
            stirrups.Diameter,
            stirrups.Spacing,
            GetLongitudinalReinforcementViewModels(beamProperties.TopRebars),
            GetLongitudinalReinforcementViewModels(beamProperties.BottomRebars),
            GetStirrupsType(beamProperties.Stirrups is not null, beamProperties.FourLeggedStirrups),

            _concreteServices.GetStirrupsMaterialCanvasName(beamProperties),
            beamProperties.ConcreteStrengthClass.AggregateSize,
            _concreteServices.GetReinforcementMaterial(beamProperties.LongitudinalReinforcement).CanvasName == "Custom"
            ? "ϕ" : _concreteServices.GetReinforcementMaterial(beamProperties.LongitudinalReinforcement).CanvasName);
    }

    /// <summary>
    /// PrimaryRebarNet must be non-null. A missing SecondaryRebarNet is passed on as null.
    /// </summary>
    private static WallConcreteViewModel GetConcreteViewModel(this ConcreteWallProperties beamProperties)
        => new(beamProperties.Thickness,
            beamProperties.Cover,
            primaryReinforcement: new ReinforcementLayerViewModel(
            diameter: beamProperties.PrimaryRebarNet.Diameter,
             spacing: beamProperties.PrimaryRebarNet.Spacing,
             distanceFromEdge: beamProperties.PrimaryRebarNet.DistanceFromEdge,
             autoSpacing: beamProperties.PrimaryRebarNet.AutoSpacing),
            secondaryReinforcement: beamProperties.SecondaryRebarNet is null ? null : new ReinforcementLayerViewModel(
            diameter: beamProperties.SecondaryRebarNet.Diameter,
             spacing: beamProperties.SecondaryRebarNet.Spacing,
             distanceFromEdge: beamProperties.SecondaryRebarNet.DistanceFromEdge,
             autoSpacing: beamProperties.SecondaryRebarNet.AutoSpacing),
            _concreteServices.GetReinforcementMaterial(beamProperties.LongitudinalReinforcement).CanvasName == "Custom"
            ? "ϕ" : _concreteServices.GetReinforcementMaterial(beamProperties.LongitudinalReinforcement).CanvasName);

    /// <summary>
    /// Keeps layer order. An empty sequence gives an empty collection, and AutoSpacing feeds the
    /// spacing flag.
    /// </summary>
    private static ObservableCollection<ReinforcementViewModel> GetLongitudinalReinforcementViewModels(IEnumerable<RebarLayer> longitudinalReinforcements)
    {
        var viewModels = new ObservableCollection<ReinforcementViewModel>();

        foreach (var reinforcement in longitudinalReinforcements)
        {
            viewModels.Add(new ReinforcementViewModel(
                amount: reinforcement.NumberOfRebars,
                diameter: reinforcement.Diameter,
                distanceFromEdge: reinforcement.DistanceFromEdge,
                spacing: reinforcement.AutoSpacing
                ));
        }

        return viewModels;
    }

    /// <summary>
    /// Without stirrups the four-legged flag is ignored and the result is None.
    /// </summary>
    private static StirrupsType GetStirrupsType(bool useStirrups, bool isFourLegged)
    {
        return (useStirrups, isFourLegged) switch
        {
            (useStirrups: true, isFourLegged: true) => StirrupsType.FourLegged,
            (useStirrups: true, isFourLegged: false) => StirrupsType.DoubleLegged,
            (useStirrups: false, _) => StirrupsType.None,
            _ => throw new ArgumentOutOfRangeException("Unknown useStirrups setting."),
        };
    }
}
