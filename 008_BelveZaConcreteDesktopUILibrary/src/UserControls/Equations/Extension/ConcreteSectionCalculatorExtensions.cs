/*
 * Turns a solved ConcreteSectionCalculator into WPF pictures and text for its bending result. It
 * can draw the section with its neutral axis (plain or charred), a strain diagram and a stress
 * diagram, each on a square Canvas through one shared DrawingServices instance. The public
 * Get...Canvas methods build and draw the canvases. The internal Set... methods turn those
 * canvases into bitmaps on Image controls and attach tooltips with ε, x, forces and per-depth
 * reinforcement values. Most methods branch on whether StressStrainRelations is a
 * RectangularStressBlockStressStrainRelations, which supplies λ, η and the ε_cu3 label. Every call
 * reads the neutral-axis depth, angle and reinforcement contributions from the model again.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows.Media;
using BelveZa.Concrete.BendingMomentCapacity.Library;
using BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions.Concrete;
using BelveZa.Concrete.DesktopUI.Library.Extensions;
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.DesktopUI.Library.UIAddon;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexB_SimplifiedMethods;
using BelveZa.Concrete.Library.Models.ConcreteSections;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Extension;

public static class ConcreteSectionCalculatorExtensions
{
    /// <summary>
    /// One static DrawingServices instance is shared by every method here, so all drawings go
    /// through the same service object.
    /// </summary>
    private static readonly DrawingServices _drawingServices = new();
        
    public static Canvas GetNeutralAxisCanvas(this ConcreteSectionCalculator model, IConcreteSection concreteSection, double imageSize)
    {
        // λ defaults to 1, so for non-rectangular relations the λ line falls on the neutral axis
        // itself. For the rectangular block it shortens the block, e.g. x = 200 with λ = 0.8 puts
        // the λ line at depth 160.
        var lambda = 1.0;
        if (model.StressStrainRelations is RectangularStressBlockStressStrainRelations rectangularStressBlockStressStrainRelations)
        {
            lambda = rectangularStressBlockStressStrainRelations.Lambda;
        }
            
        // The canvas is square, imageSize by imageSize, and its actual size is updated before the
        // drawing service adds anything to it.
        var canvas = new Canvas { Height = imageSize, Width = imageSize };
        canvas.UpdateCanvasActualSize();

        _drawingServices.GetDrawing(
            canvas,
            concreteSection,
            false,
            neutralAxis: model.GetNeutralAxisDepth(),
            lambdaNeutralAxis: model.GetNeutralAxisDepth() * lambda,
            rotation: model.GetNeutralAxisAngleInDegrees(),
            contributions: model.GetReinforcementContribution());
        return canvas;
    }
    
    /// <summary>
    /// Works like GetNeutralAxisCanvas, but draws the uncharred section and passes damagedZones as
    /// the charred distances, so the fire-damaged zones appear around the same neutral axis, λ line
    /// and reinforcement.
    /// </summary>
    public static Canvas GetCharredNeutralCanvas(this ConcreteSectionCalculator model, IConcreteSection UnCharredConcreteSection, IDamagedZonesCalculator damagedZones, double imageSize)
    {
        var lambda = 1.0;
        if (model.StressStrainRelations is RectangularStressBlockStressStrainRelations rectangularStressBlockStressStrainRelations)
        {
            lambda = rectangularStressBlockStressStrainRelations.Lambda;
        }
            
        var canvas = new Canvas { Height = imageSize, Width = imageSize };
        canvas.UpdateCanvasActualSize();

        _drawingServices.GetCharredDrawing(
            canvas,
            UnCharredConcreteSection,
            false,
            neutralAxis: model.GetNeutralAxisDepth(),
            lambdaNeutralAxis: model.GetNeutralAxisDepth() * lambda,
            rotation: model.GetNeutralAxisAngleInDegrees(),
            charredDistances: damagedZones,
            contributions: model.GetReinforcementContribution());
        return canvas;
    }

    /// <summary>
    /// Draws the strain profile over the rotated section depth: top strain, neutral-axis depth,
    /// marked bar depths and angle, plus a label for the top strain.
    /// </summary>
    public static Canvas GetStrainCanvas(this ConcreteSectionCalculator model, double imageSize)
    {
        var epsilonCu = "ε_{c}";
        // The ε_cu3 label is used only for the rectangular block when the top strain equals
        // Epsilon_cu exactly, a direct double comparison. In every other case the generic ε_c
        // label is used.
        if (model.StressStrainRelations is RectangularStressBlockStressStrainRelations && model.StressStrainRelations.EpsilonAtTop == model.StressStrainRelations.Epsilon_cu)
        {
            epsilonCu = "ε_{cu3}";
        }
            
        var canvas = new Canvas { Height = imageSize, Width = imageSize };
        canvas.UpdateCanvasActualSize();

        _drawingServices.GetStrainAxisDrawing(
            canvas,
            model.GetTotalRotatedConcreteSectionDepth(),
            model.StressStrainRelations.EpsilonAtTop, 
            model.GetNeutralAxisDepth(),
            model.GetReinforcementContribution()
                .Where(item => item.LongitudinalReinforcement.UseInCompression || item.Force < 0)
                .Select(item => item.Depth)
                .Distinct(),
            model.GetNeutralAxisAngleInDegrees(), epsilonCu);
        return canvas;
    }
    
    public static Canvas GetStressCanvas(this ConcreteSectionCalculator model, double imageSize)
    {
        var canvas = new Canvas { Height = imageSize, Width = imageSize };
        canvas.UpdateCanvasActualSize();
        // Each reinforcement contribution becomes a (depth, effective stress) pair. Distinct
        // removes only pairs that are exactly equal.
        var fitCurvePoints = model.GetReinforcementContribution()
            .Select(item => (item.Depth, item.EffectiveStress))
            .Distinct();
        var forces = model.GetForces();
        // The stress distribution is computed before the branch, but only the non-rectangular
        // drawing below uses it.
        var stressDistribution = model.StressStrainRelations.GetStressDistributionRelation(model.GetNeutralAxisDepth());
            
        // The rectangular block is drawn from η, λ and the flag for reducing η·fcd by 10 percent
        // instead of a stress curve. The other branch draws the curve from the stress
        // distribution.
        if (model.StressStrainRelations is RectangularStressBlockStressStrainRelations rectangularStressBlockStressStrainRelations)
        {
            _drawingServices.GetRectangularStressAxisDrawing(
                canvas,
                model.GetTotalRotatedConcreteSectionDepth(),
                rectangularStressBlockStressStrainRelations.Eta,
                model.GetNeutralAxisDepth(),
                rectangularStressBlockStressStrainRelations.Lambda,
                fitCurvePoints,
                forces.TotalTensionForce,
                forces.TotalCompressionForce,
                forces.DepthTension,
                forces.DepthCompression,
                model.GetNeutralAxisAngleInDegrees(),
                rectangularStressBlockStressStrainRelations.ReduceEtaFcdBy10Percent);
        }
        else
        {
            _drawingServices.GetStressAxisDrawing(
                canvas,
                model.GetTotalRotatedConcreteSectionDepth(),
                model.GetNeutralAxisDepth(),
                fitCurvePoints,
                stressDistribution,
                forces.TotalTensionForce,
                forces.TotalCompressionForce,
                forces.DepthTension,
                forces.DepthCompression,
                model.GetNeutralAxisAngleInDegrees());
        }
        return canvas;
    }

    /// <summary>
    /// Uses the same label rule as GetStrainCanvas. The strain is shown with four decimals, e.g.
    /// 0.0035 gives "ε_{cu3} = 0.0035" or "ε_{c} = 0.0035".
    /// </summary>
    public static string GetEpsilonCText(this ConcreteSectionCalculator model)
    {
        if (model.StressStrainRelations is RectangularStressBlockStressStrainRelations && model.StressStrainRelations.EpsilonAtTop == model.StressStrainRelations.Epsilon_cu)
        {
            return $"ε_{{cu3}} = {model.StressStrainRelations.EpsilonAtTop:N4}";
        }
        return $"ε_{{c}} = {model.StressStrainRelations.EpsilonAtTop:N4}";
    }
        
    #region To Image
    /// <summary>
    /// Chooses the tooltip layout by the stress-strain relation type. Both paths draw the same
    /// canvas through GetStrainCanvas.
    /// </summary>
    internal static void SetStrainToImage(this ConcreteSectionCalculator model, Image strainImage, double imageSize)
    {
        if (model.StressStrainRelations is RectangularStressBlockStressStrainRelations)
        {
            model.SetRectangularStrain(strainImage, imageSize);
        }
        else
        {
            model.SetDefaultStrain(strainImage, imageSize);
        }
    }

    internal static void SetNeutralAxisToImage(
        this ConcreteSectionCalculator model,
        IConcreteSection concreteSection,
        Image neutralAxisImage, 
        double imageSize)
    {
        var canvas = model.GetNeutralAxisCanvas(concreteSection, imageSize);
        // The canvas is not added to the visual tree. Only its rendered bitmap becomes the image
        // source.
        neutralAxisImage.Source = canvas.GetRenderTargetBitmap();
    }
    
    internal static void SetCharredNeutralToImage(
        this ConcreteSectionCalculator model, 
        IConcreteSection UnCharredConcreteSection,
        IDamagedZonesCalculator damagedZones,
        Image neutralAxisImage, 
        double imageSize)
    {
        var canvas = model.GetCharredNeutralCanvas(UnCharredConcreteSection, damagedZones, imageSize);
        neutralAxisImage.Source = canvas.GetRenderTargetBitmap();
    }
    
    internal static void SetStressToImage(this ConcreteSectionCalculator model, Image stressImage, double imageSize)
    {
        if (model.StressStrainRelations is RectangularStressBlockStressStrainRelations)
        {
            model.SetRectangularStress(stressImage, imageSize);
        }
        else
        {
            model.SetDefaultStress(stressImage, imageSize);
        }
    }
    #endregion

    #region To TextBlockWithSubscript
    /// <summary>
    /// The text uses the same ε_{..} subscript markup as the tooltips, here written into a
    /// TextBlockWithSubscript.
    /// </summary>
    internal static void SetEpsilonCText(this ConcreteSectionCalculator model, TextBlockWithSubscript textBlock)
    {
        textBlock.SubscriptText = model.GetEpsilonCText();
    }
    #endregion
        
    #region Private functions
    /// <summary>
    /// The tooltip labels the top strain ε_c, then gives x in display units, then one line per bar
    /// depth with its strain.
    /// </summary>
    private static void SetDefaultStrain(this ConcreteSectionCalculator model, Image strainImage, double imageSize)
    {
        var canvas = model.GetStrainCanvas(imageSize);
        var reinforcementSelect = model.GetReinforcementContribution()
            .Select(item => (item.Depth, item.Strain))
            .Distinct();
            
        strainImage.Source = canvas.GetRenderTargetBitmap();
        strainImage.ToolTip = new TextBlockWithSubscript()
        {
            SubscriptText = $"ε_{{c}} = {model.StressStrainRelations.EpsilonAtTop:N4}\nx = {UnitService.GeometryConverter.GetDisplayString(model.GetNeutralAxisDepth())}\n" +
                            $"{GetEpsilonSToolTipText(reinforcementSelect)}"
        };
    }
    /// <summary>
    /// Same as SetDefaultStrain, except the tooltip always labels the top strain ε_cu3, without the
    /// Epsilon_cu equality check that the canvas label uses.
    /// </summary>
    private static void SetRectangularStrain(this ConcreteSectionCalculator model, Image strainImage, double imageSize)
    {
        var canvas = model.GetStrainCanvas(imageSize);
        var reinforcementSelect = model.GetReinforcementContribution()
            .Select(item => (item.Depth, item.Strain))
            .Distinct();

        strainImage.Source = canvas.GetRenderTargetBitmap();
        strainImage.ToolTip = new TextBlockWithSubscript()
        {
            SubscriptText = $"ε_{{cu3}} = {model.StressStrainRelations.EpsilonAtTop:N4}\nx = {UnitService.GeometryConverter.GetDisplayString(model.GetNeutralAxisDepth())}\n" +
                            $"{GetEpsilonSToolTipText(reinforcementSelect)}"
        };
    }
    private static string GetEpsilonSToolTipText(IEnumerable<(double, double)> strain)
    {
        // Depths are deduplicated by their converted display value, so bars whose depths show as
        // the same number collapse to the first one met. The rest are then sorted by raw depth,
        // ascending. Lines are joined with newlines and no trailing newline. Empty input gives an
        // empty string, so the caller's tooltip then ends with "\n".
        var items = strain.DistinctBy(x => UnitService.GeometryConverter.GetDisplayDouble(x.Item1)).OrderBy(item => item.Item1).ToList();
        var sb = new StringBuilder();
        for (var i = 0; i < items.Count; i++)
        {
            sb.Append($"ε_{{s}}({UnitService.GeometryConverter.GetDisplayString(items[i].Item1)}) = {items[i].Item2:N4}");
            if (i < items.Count - 1)
                sb.Append("\n");
        }
        return sb.ToString();
    }

    private static void SetRectangularStress(this ConcreteSectionCalculator model, Image stressImage, double imageSize)
    {
        // This direct cast relies on SetStressToImage having already checked the type. Any other
        // relation type would throw InvalidCastException here.
        var rectangularStressBlockStressStrainRelations = ((RectangularStressBlockStressStrainRelations)model.StressStrainRelations);
            
            
        // GetStressCanvas makes its own type check, so it draws the rectangular block whenever
        // this method is reached.
        var canvas = model.GetStressCanvas(imageSize);
        var fitCurvePoints = model.GetReinforcementContribution()
            .Select(item => (item.Depth, item.EffectiveStress))
            .Distinct();

        var forces = model.GetForces();
        
        stressImage.Source = canvas.GetRenderTargetBitmap();
        // The tooltip shows η with two decimals, fcd and the forces in display units, lever arm z,
        // λ in default number formatting, x, and then one σ_s line per bar depth.
        stressImage.ToolTip = new TextBlockWithSubscript()
        {
            SubscriptText = $"η = {rectangularStressBlockStressStrainRelations.Eta:N2}" +
                            $"\nf_{{cd}} = {UnitService.StressConverter.GetDisplayString(rectangularStressBlockStressStrainRelations.fcd)}" +
                            $"\nF_{{c}} = {UnitService.ForceConverter.GetDisplayString(forces.TotalCompressionForce)}" +
                            $"\nF_{{t}} = {UnitService.ForceConverter.GetDisplayString(forces.TotalTensionForce)}" +
                            $"\nz = {UnitService.GeometryConverter.GetDisplayString(forces.Z)}" +
                            $"\nλ = {rectangularStressBlockStressStrainRelations.Lambda}" +
                            $"\nx = {UnitService.GeometryConverter.GetDisplayString(model.GetNeutralAxisDepth())}" +
                            $"\n{GetSigmaSToolTipText(fitCurvePoints)}"
        };
    }
    /// <summary>
    /// The tooltip has no η, fcd or λ, because these exist only on the rectangular relation. It
    /// gives forces, z, x and the bar stresses.
    /// </summary>
    private static void SetDefaultStress(this ConcreteSectionCalculator model, Image stressImage, double imageSize)
    {
        var canvas = model.GetStressCanvas(imageSize);
        var fitCurvePoints = model.GetReinforcementContribution()
            .Select(item => (item.Depth, item.EffectiveStress))
            .Distinct();

        var forces = model.GetForces();
        
        stressImage.Source = canvas.GetRenderTargetBitmap();
        stressImage.ToolTip = new TextBlockWithSubscript()
        {
            SubscriptText = $"F_{{c}} = {UnitService.ForceConverter.GetDisplayString(forces.TotalCompressionForce)}" +
                            $"\nF_{{t}} = {UnitService.ForceConverter.GetDisplayString(forces.TotalTensionForce)}" +
                            $"\nz = {UnitService.GeometryConverter.GetDisplayString(forces.Z)}" +
                            $"\nx = {UnitService.GeometryConverter.GetDisplayString(model.GetNeutralAxisDepth())}" +
                            $"\n{GetSigmaSToolTipText(fitCurvePoints)}"
        };
    }
    /// <summary>
    /// Works like GetEpsilonSToolTipText, deduplicating by displayed depth and sorting by depth.
    /// The difference is that each value is a stress formatted through StressConverter, not a raw
    /// number with four decimals.
    /// </summary>
    private static string GetSigmaSToolTipText(IEnumerable<(double depth, double stress)> stress)
    {
        var items = stress.DistinctBy(x => UnitService.GeometryConverter.GetDisplayDouble(x.Item1)).OrderBy(item => item.Item1).ToList();
        var sb = new StringBuilder();
        for (var i = 0; i < items.Count; i++)
        {
            sb.Append($"𝜎_{{s}}({UnitService.GeometryConverter.GetDisplayString(items[i].Item1)}) = {UnitService.StressConverter.GetDisplayString(items[i].Item2)}");
            if (i < items.Count - 1)
                sb.Append("\n");
        }
        return sb.ToString();
    }
    #endregion
}
