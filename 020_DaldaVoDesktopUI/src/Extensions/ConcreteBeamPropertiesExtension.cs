/*
 * Translates concrete section properties into the view models that draw and edit a section, and
 * back again. The public GetConcreteViewModel switches on the runtime type and hands off to a
 * private overload for each shape. GetConcreteColumnProperties rebuilds properties from an edited
 * view model and carries the materials over from the current properties. The summary methods pair
 * such a view model with the section that the shared ConcreteService builds from a DaldaVoModel;
 * when no model is given, they first wrap the properties in one that uses the default design code.
 * Material labels read from the service show ϕ in place of the canvas name Custom.
 */
using BelveZa.Concrete.DesktopUI.Library.Enums;
using BelveZa.Concrete.DesktopUI.Library.Helpers;
using BelveZa.Concrete.DesktopUI.Library.Models;
using BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels;
using ReinforcingSteelClass = BelveZa.Concrete.Library.Enums.ReinforcingSteelClass;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Material;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.Enums;
using DaldaVo.Library.Models.Materials.Concrete;
using DaldaVo.Library.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DaldaVo.DesktopUI.Extensions;

internal static class ConcreteBeamPropertiesExtension
{
    /// <summary>
    /// One service instance is fetched when the type is initialised and is shared by every method
    /// here.
    /// </summary>
    private static readonly ConcreteService _concreteServices = ConcreteService.GetInstance();

    /// <summary>
    /// Gets the concrete view model based on type.
    /// </summary>
    internal static IConcreteViewModel GetConcreteViewModel(this ConcreteColumnProperties beamProperties)
    {
        // Each branch variable has the concrete type, so overload resolution picks the matching
        // private overload instead of calling this method again. Any other properties type throws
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

    internal static ConcreteBeamSummerieViewModel GetConcreteBeamSummerieViewModel(this ConcreteColumnProperties beamProperties, DaldaVoModel model)
    {
        // A null model falls back to the overload that wraps beamProperties in a model of its own.
        if (model is null)
            return beamProperties.GetConcreteBeamSummerieViewModel();

        // Here the section comes from the passed model, while the drawn view comes from
        // beamProperties.
        var concrete = _concreteServices.GetConcreteSection(model);
        var concreteView = beamProperties.GetConcreteViewModel();
        return ConcreteBeamSummerieHelper.GetConcreteBeamSummerieViewModel(concreteView, concrete);
    }

    internal static ConcreteBeamSummerieViewModel GetConcreteBeamSummerieViewModel(this ConcreteColumnProperties beamProperties)
    {
        // DesignCode.DefaultDesignCode supplies the design code when the caller has no model to
        // pass.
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
        // With a model, only that model feeds the section; beamProperties matters only in the null
        // fallback.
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
    /// The reverse of GetConcreteViewModel: new column properties from an edited section, with the
    /// concrete, the longitudinal reinforcement and the stirrups' material of the current ones.
    /// </summary>
    internal static ConcreteColumnProperties GetConcreteColumnProperties(this IConcreteViewModel viewModel, ConcreteColumnProperties current)
    {
        // The view model's runtime type picks the shape, and an unknown one throws
        // NotSupportedException. For columns, only the corner diameter is read back, because the
        // forward direction always writes four corner bars. For beams, FourLegged gives
        // FourLeggedStirrups true with stirrups, TwoLegged gives false with stirrups, and None
        // gives no stirrups; GetStirrupsType maps these back. Walls get no stirrups.
        ConcreteColumnProperties properties = viewModel switch
        {
            ColumnConcreteViewModel column => new RectangularConcreteColumnProperties
            {
                Depth = column.Height,
                Width = column.Width,
                Cover = column.Cover,
                NumberOfTopAndBottomRebars = column.ReinforcementTopBottom.n,
                TopAndBottomRebarDiameter = column.ReinforcementTopBottom.Size,
                NumberOfSideRebars = column.ReinforcementSides.n,
                SideRebarDiameter = column.ReinforcementSides.Size,
                CornerRebarDiameter = column.ReinforcementCorners.Size,
                Stirrups = GetStirrups(column.UseStirrups, column.StirrupSize, column.StirrupSpacing, current),
            },
            CircularConcreteViewModel circular => new RoundConcreteColumnProperties
            {
                Diameter = circular.Diameter,
                Cover = circular.Cover,
                NumberRebars = circular.LongReinforcement.n,
                RebarDiameter = circular.LongReinforcement.Size,
                Stirrups = GetStirrups(circular.UseStirrups, circular.StirrupSize, circular.StirrupSpacing, current),
            },
            RectangularConcreteViewModel rectangular => new RectangularConcreteBeamProperties
            {
                Depth = rectangular.Height,
                Width = rectangular.Width,
                CoverTop = rectangular.TopCover,
                CoverBottom = rectangular.BotCover,
                CoverSides = rectangular.SidesCover,
                TopRebars = GetRebarLayers(rectangular.ReinforcementTopList),
                BottomRebars = GetRebarLayers(rectangular.ReinforcementBottomList),
                FourLeggedStirrups = rectangular.UseStirrups == StirrupsType.FourLegged,
                Stirrups = GetStirrups(rectangular.UseStirrups != StirrupsType.None, rectangular.StirrupSize, rectangular.StirrupSpacing, current),
            },
            WallConcreteViewModel wall => new ConcreteWallProperties
            {
                Thickness = wall.Thickness,
                Cover = wall.ConcreteCover,
                PrimaryRebarNet = GetRebarNet(wall.Reinforcement1),
                SecondaryRebarNet = wall.Reinforcement2 is null ? null : GetRebarNet(wall.Reinforcement2),
            },
            _ => throw new NotSupportedException(),
        };
        // Only the strength class and the longitudinal reinforcement come from current; every
        // property not set above keeps the new object's default. A null current throws here, or
        // earlier inside GetStirrups.
        properties.ConcreteStrengthClass = current.ConcreteStrengthClass;
        properties.LongitudinalReinforcement = current.LongitudinalReinforcement;
        return properties;
    }

    /// <summary>
    /// Null when the section has no stirrups, as GetConcreteViewModel reads it.
    /// </summary>
    private static Stirrups GetStirrups(bool useStirrups, double diameter, double spacing, ConcreteColumnProperties current)
    {
        // A false flag returns null whatever the diameter and spacing are. This matches the
        // forward methods, which treat a null Stirrups as no stirrups.
        if (!useStirrups) return null!;
        var stirrups = new Stirrups { Diameter = diameter, Spacing = spacing };
        // The material is taken from the current stirrups when they exist; otherwise it keeps
        // whatever a new Stirrups holds.
        if (current.Stirrups is not null) stirrups.Material = current.Stirrups.Material;
        return stirrups;
    }

    /// <summary>
    /// Each layer maps n to NumberOfRebars, Size to Diameter, c to DistanceFromEdge and cAuto to
    /// AutoSpacing, keeping list order.
    /// </summary>
    private static PropertyChangedCollection<RebarLayer> GetRebarLayers(IEnumerable<ReinforcementViewModel> viewModels)
        => new(viewModels.Select(item => new RebarLayer { NumberOfRebars = item.n, Diameter = item.Size, DistanceFromEdge = item.c, AutoSpacing = item.cAuto }));

    private static RebarNet GetRebarNet(ReinforcementLayerViewModel viewModel)
        => new() { Diameter = viewModel.Size, Spacing = viewModel.Spacing, DistanceFromEdge = viewModel.c, AutoSpacing = viewModel.cAuto };

    /// <summary>
    /// Gets the concrete view model based on type.
    /// </summary>
    private static CircularConcreteViewModel GetConcreteViewModel(this RoundConcreteColumnProperties beamProperties)
    {
        // Without stirrups the view still gets diameter 0.008 and spacing 0.2, but useStirrups is
        // false. The single longitudinal group gets c 0 with cAuto true.
        return new CircularConcreteViewModel(
            beamProperties.Diameter,
            beamProperties.Cover,
            stirrupSize: beamProperties.Stirrups?.Diameter ?? 0.008,
            stirrupSpacing: beamProperties.Stirrups?.Spacing ?? 0.2,
            useStirrups: beamProperties.Stirrups is not null,
            new ReinforcementViewModel(
            n: beamProperties.NumberRebars,
            size: beamProperties.RebarDiameter,
            c: 0,
            cAuto: true),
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
        // The corner group always has four bars. Without stirrups, the stirrup standard falls back
        // to its default and the class to Unknown.
        return new ColumnConcreteViewModel(
            beamProperties.Depth,
            beamProperties.Width,
            beamProperties.Cover,
            stirrupSize: beamProperties.Stirrups?.Diameter ?? 0.008,
            stirrupSpacing: beamProperties.Stirrups?.Spacing ?? 0.2,
            new ReinforcementGroupViewModel(n: beamProperties.NumberOfTopAndBottomRebars, size: beamProperties.TopAndBottomRebarDiameter),
             new ReinforcementGroupViewModel(beamProperties.NumberOfSideRebars, beamProperties.SideRebarDiameter),
             new ReinforcementGroupViewModel(4, beamProperties.CornerRebarDiameter),
              beamProperties.Stirrups is not null,
              _concreteServices.GetStirrupsMaterialCanvasName(beamProperties),
            beamProperties.ConcreteStrengthClass.AggregateSize,
            _concreteServices.GetReinforcementMaterial(beamProperties.LongitudinalReinforcement).CanvasName == "Custom"
            ? "ϕ" : _concreteServices.GetReinforcementMaterial(beamProperties.LongitudinalReinforcement).CanvasName,
            GetStirrupsMaterial(beamProperties)?.Standard ?? default,
            GetStirrupsMaterial(beamProperties)?.Class ?? ReinforcingSteelClass.Unknown);
    }

    private static RectangularConcreteViewModel GetConcreteViewModel(this RectangularConcreteBeamProperties beamProperties)
    {
        // A blank Stirrups only supplies the diameter and spacing shown. The stirrups type is
        // still judged from the real, possibly null, property, and the design code is fixed to
        // EuroCode.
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
            ? "ϕ" : _concreteServices.GetReinforcementMaterial(beamProperties.LongitudinalReinforcement).CanvasName,
            BelveZa.Concrete.Library.Enums.DesignCode.EuroCode,
            GetStirrupsMaterial(beamProperties)?.Standard ?? default,
            GetStirrupsMaterial(beamProperties)?.Class ?? ReinforcingSteelClass.Unknown);
    }

    /// <summary>
    /// Walls pass no stirrups or aggregate size. A null secondary net stays null in the view model,
    /// while the primary net is read without a null check.
    /// </summary>
    private static WallConcreteViewModel GetConcreteViewModel(this ConcreteWallProperties beamProperties)
        => new(beamProperties.Thickness,
            beamProperties.Cover,
            reinforcement1: new ReinforcementLayerViewModel(
            size: beamProperties.PrimaryRebarNet.Diameter,
             spacing: beamProperties.PrimaryRebarNet.Spacing,
             c: beamProperties.PrimaryRebarNet.DistanceFromEdge,
             cAuto: beamProperties.PrimaryRebarNet.AutoSpacing),
            reinforcement2: beamProperties.SecondaryRebarNet is null ? null : new ReinforcementLayerViewModel(
            size: beamProperties.SecondaryRebarNet.Diameter,
             spacing: beamProperties.SecondaryRebarNet.Spacing,
             c: beamProperties.SecondaryRebarNet.DistanceFromEdge,
             cAuto: beamProperties.SecondaryRebarNet.AutoSpacing),
            _concreteServices.GetReinforcementMaterial(beamProperties.LongitudinalReinforcement).CanvasName == "Custom"
            ? "ϕ" : _concreteServices.GetReinforcementMaterial(beamProperties.LongitudinalReinforcement).CanvasName);

    /// <summary>
    /// Copies the layers in order into a fresh collection; an empty input gives an empty
    /// collection.
    /// </summary>
    private static ObservableCollection<ReinforcementViewModel> GetLongitudinalReinforcementViewModels(IEnumerable<RebarLayer> longitudinalReinforcements)
    {
        var viewModels = new ObservableCollection<ReinforcementViewModel>();

        foreach (var reinforcement in longitudinalReinforcements)
        {
            viewModels.Add(new ReinforcementViewModel(
                n: reinforcement.NumberOfRebars,
                size: reinforcement.Diameter,
                c: reinforcement.DistanceFromEdge,
                cAuto: reinforcement.AutoSpacing
                ));
        }

        return viewModels;
    }

    /// <summary>
    /// The stirrups' standard and steel class for the drawing; null without stirrups.
    /// </summary>
    private static ReinforcementMaterial? GetStirrupsMaterial(ConcreteColumnProperties beamProperties)
        => beamProperties.Stirrups is null ? null : _concreteServices.GetReinforcementMaterial(beamProperties.Stirrups.Material);

    private static StirrupsType GetStirrupsType(bool useStirrups, bool isFourLegged)
    {
        // For example, stirrups present but not four-legged gives TwoLegged. A false first flag
        // gives None whatever the second is, so every input is covered.
        return (useStirrups, isFourLegged) switch
        {
            (useStirrups: true, isFourLegged: true) => StirrupsType.FourLegged,
            (useStirrups: true, isFourLegged: false) => StirrupsType.TwoLegged,
            (useStirrups: false, _) => StirrupsType.None,
        };
    }
}
