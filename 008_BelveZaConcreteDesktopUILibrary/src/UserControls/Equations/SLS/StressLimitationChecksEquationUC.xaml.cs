/*
 * Builds a WPF panel that presents one stress-limitation check for a given load combination: a
 * title, a force-location line and a rendered LaTeX utilization equation. When the model is a
 * cracked section, the constructor draws three square diagrams from the same
 * ConcreteSectionCalculator (the section with its neutral axis, the strain profile and the stress
 * profile). Each diagram is drawn on an off-screen Canvas and then rasterized into an Image.
 * Tooltips list the values behind each diagram. For an uncracked section the diagram area is
 * collapsed and a Navier stress equation image is shown instead. Every displayed quantity is
 * formatted through the statically imported UnitService converters.
 */
using BelveZa.Concrete.BendingMomentCapacity.Library;
using BelveZa.Concrete.BendingMomentCapacity.Library.Models;
using BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions.Concrete;
using BelveZa.Concrete.DesktopUI.Library.Extensions;
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.DesktopUI.Library.UIAddon;
using BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Extension;
using BelveZa.Concrete.Library.EN1992_1_1.Section7_2_StressLimitations;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Library.Models;
using EvmeLia.Migradoc.Library.Factories;
using System.Windows.Controls;
using System.Windows.Media;
using static BelveZa.Concrete.DesktopUI.Library.Services.UnitService;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.SLS;

/// <summary>
/// Interaction logic for StressLimitationChecksEquationUC.xaml
/// </summary>
public partial class StressLimitationChecksEquationUC : UserControl
{
    /// <summary>
    /// One drawing service instance is reused for every canvas this control draws.
    /// </summary>
    private readonly DrawingServices _drawingServices = new();

    public StressLimitationChecksEquationUC(Section7_2 model, LoadCombination loadCombination)
    {
        InitializeComponent();

        this.Title.Text = model.Description;
        // The location line is built by the model itself, which receives converters for axis
        // position, force and bending moment.
        this.LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination, XAxesConverter, ForceConverter, BendingMomentConverter);

        string latexStringWithResults = model.GetStressUtilizationLatexStringWithResults(RelativeStressConverter);
        // The factory result is cast to ImageSource so it can be assigned to the Image; the Navier
        // equation below uses the same font size and family.
        this.UtilizationImage.Source = (ImageSource)EquationImageFactory.GetEquationsAsImage(latexStringWithResults, 15d, "Segoe UI");

        //Section7_2_SectionCracked
        if (model is Section7_2_SectionCracked Section7_2_SectionCracked)
        {
            // Side length shared by the three cracked-section diagrams.
            var imageSize = 250d;
            // The cracked branch uses both the section geometry and the calculator, while the
            // strain, stress and text steps need only the calculator.
            SetNeutral(model.BeamSection.ConcreteSection, Section7_2_SectionCracked.ConcreteSectionCalculator, imageSize);
            SetStrain(Section7_2_SectionCracked.ConcreteSectionCalculator,  imageSize);
            SetStress(Section7_2_SectionCracked.ConcreteSectionCalculator, imageSize);
            SetTexter(Section7_2_SectionCracked.ConcreteSectionCalculator);
        }
        else if (model is Section7_2_SectionUncracked Section7_2_SectionUncracked)
        {
            // An uncracked section has no neutral-axis, strain or stress diagrams, so the whole
            // axis area is hidden.
            this.AxisStack.Visibility = System.Windows.Visibility.Collapsed;

            string latexStringWithResults2 = Section7_2_SectionUncracked.Eq_NaviersStressMax.GetEquationLatexStringWithResults(StressConverter);
            this.MRdImage.Source = (ImageSource)EquationImageFactory.GetEquationsAsImage(latexStringWithResults2, 15d, "Segoe UI");

            // A and N_Ed are listed only when the area is a number and the axial force is nonzero;
            // with N_Ed = 0 the axial term of Navier's formula vanishes, so the tooltip keeps only
            // α, I, M_Ed and z.
            if (!double.IsNaN(Section7_2_SectionUncracked.Eq_NaviersStressMax.A) && Section7_2_SectionUncracked.Eq_NaviersStressMax.NEd != 0d)
                this.MRdImage.ToolTip = new TextBlockWithSubscript() { SubscriptText = $"α = {Section7_2_SectionUncracked.Eq_NaviersStressMax.Alpha.ToString("n2")}\n" +
                    $"A = {AreaConverter.GetDisplayString(Section7_2_SectionUncracked.Eq_NaviersStressMax.A)}\n" +
                    $"I = {MomentOfInertiaConverter.GetDisplayString(Section7_2_SectionUncracked.Eq_NaviersStressMax.I)}\n" +
                    $"M_{{Ed}} = {BendingMomentConverter.GetDisplayString(Section7_2_SectionUncracked.Eq_NaviersStressMax.MEd)}\n" +
                    $"N_{{Ed}} = {ForceConverter.GetDisplayString(Section7_2_SectionUncracked.Eq_NaviersStressMax.NEd)}\n" +
                    $"z = {UnitService.GeometryConverter.GetDisplayString(Section7_2_SectionUncracked.Eq_NaviersStressMax.z)}" };
            else
                this.MRdImage.ToolTip = new TextBlockWithSubscript() { SubscriptText = $"α = {Section7_2_SectionUncracked.Eq_NaviersStressMax.Alpha.ToString("n2")}\n" +
                    $"I = {MomentOfInertiaConverter.GetDisplayString(Section7_2_SectionUncracked.Eq_NaviersStressMax.I)}\n" +
                    $"M_{{Ed}} = {BendingMomentConverter.GetDisplayString(Section7_2_SectionUncracked.Eq_NaviersStressMax.MEd)}\n" +
                    $"z = {UnitService.GeometryConverter.GetDisplayString(Section7_2_SectionUncracked.Eq_NaviersStressMax.z)}" };
        }
    }

    /// <summary>
    /// Draws the section with the neutral axis at depth x and a second depth of λ·x. For example, x
    /// = 200 with λ = 0.8 gives 160. For any relation other than the rectangular block, λ stays 1,
    /// so both depths equal x.
    /// </summary>
    private void SetNeutral(IConcreteSection section, ConcreteSectionCalculator calculation, double imageSize)
    {
        double lambda = 1d;
        if (calculation.StressStrainRelations is RectangularStressBlockStressStrainRelations rectangularStressBlockStressStrainRelations)
            lambda = rectangularStressBlockStressStrainRelations.Lambda;

        var canvas = new Canvas() { Height = imageSize, Width = imageSize };
        canvas.UpdateCanvasActualSize();
        
        // Dimension annotations are switched off, and the neutral-axis angle is passed so the axis
        // can be drawn inclined.
        _drawingServices.GetDrawing(canvas, section,
            ShowMeasurements: false,
            calculation.GetNeutralAxisDepth(),
            calculation.GetNeutralAxisDepth()*lambda,
            calculation.GetNeutralAxisAngleInDegrees(),
            calculation.GetReinforcementContribution());

        // The drawn canvas is rasterized, and the bitmap becomes the image source.
        this.NeutralAxisImage.Source = canvas.GetRenderTargetBitmap();
    }

    private void SetStrain(ConcreteSectionCalculator calculation, double imageSize)
    {
        var canvas = new Canvas() { Height = imageSize, Width = imageSize };
        canvas.UpdateCanvasActualSize();

        // Pairs each bar's depth with its strain for the tooltip; Distinct drops only pairs whose
        // depth and strain are both exactly equal.
        var strainList = calculation.GetReinforcementContribution()
            .Select(item => (item.Depth, item.Strain))
            .Distinct();

        // Only bars flagged for use in compression, or carrying a negative force, have their
        // depths marked on the strain diagram. Duplicate depths are removed so each level is
        // marked once.
        _drawingServices.GetStrainAxisDrawing(canvas,
            calculation.GetTotalRotatedConcreteSectionDepth(),
            calculation.StressStrainRelations.EpsilonAtTop,
            calculation.GetNeutralAxisDepth(),
            calculation.GetReinforcementContribution()
                .Where(item => item.LongitudinalReinforcement.UseInCompression || item.Force < 0d)
                .Select(item => item.Depth)
                .Distinct(),
            calculation.GetNeutralAxisAngleInDegrees(),
            strainNotationText: "ε_{c}");

        this.StrainAxisImage.Source = canvas.GetRenderTargetBitmap();
        // The top concrete strain is shown with four decimals, for example 0.0035.
        this.EpsilonCText.SubscriptText = $"ε_{{c}} = {calculation.StressStrainRelations.EpsilonAtTop.ToString("N4")}";
        this.StrainAxisImage.ToolTip = new TextBlockWithSubscript()
        {
            SubscriptText = $"ε_{{c}} = {calculation.StressStrainRelations.EpsilonAtTop.ToString("N4")}\n" +
           $"x = {UnitService.GeometryConverter.GetDisplayString(calculation.GetNeutralAxisDepth())}\n" +
           $"{GetEpsilonSToolTipText(strainList)}"
        };
    }

    /// <summary>
    /// The stress diagram depends on the concrete model: the rectangular block gets its own drawing
    /// with η and λ, and every other relation falls back to a drawn stress distribution.
    /// </summary>
    private void SetStress(ConcreteSectionCalculator calculation, double imageSize)
    {
        if (calculation.StressStrainRelations is RectangularStressBlockStressStrainRelations rectangularStressBlock)
        {
            SetRectangularStress(calculation, rectangularStressBlock, imageSize);
        }
        else
        {
            SetDefaultStress(calculation, imageSize);
        }
    }

    private void SetRectangularStress(ConcreteSectionCalculator calculation, RectangularStressBlockStressStrainRelations rectangularStress, double imageSize)
    {
        var canvas = new Canvas() { Height = imageSize, Width = imageSize };
        canvas.UpdateCanvasActualSize();

        // Pairs each bar's depth with its effective stress; these pairs feed both the diagram and
        // the tooltip.
        var stressList = calculation.GetReinforcementContribution()
            .Select(item => (item.Depth, item.EffectiveStress))
            .Distinct();

        // Forces are fetched once and reused for the drawing and the tooltip, so both show the
        // same resultants and lever arm.
        Forces tempForces = calculation.GetForces();

        _drawingServices.GetRectangularStressAxisDrawing(canvas,
            calculation.GetTotalRotatedConcreteSectionDepth(),
            rectangularStress.Eta,
            calculation.GetNeutralAxisDepth(),
            rectangularStress.Lambda,
            stressList,
            tempForces.TotalTensionForce,
            tempForces.TotalCompressionForce,
            tempForces.DepthTension,
            tempForces.DepthCompression,
            calculation.GetNeutralAxisAngleInDegrees(),
            rectangularStress.ReduceEtaFcdBy10Percent);

        this.StressAxisImage.Source = canvas.GetRenderTargetBitmap();
        this.StressAxisImage.ToolTip = new TextBlockWithSubscript()
        {
            SubscriptText = $"η = {rectangularStress.Eta.ToString("N2")}\n" +
            $"f_{{cd}} = {StressConverter.GetDisplayString(rectangularStress.fcd)}\n" +
            $"F_{{c}} = {ForceConverter.GetDisplayString(tempForces.TotalCompressionForce)}\n" +
            $"F_{{t}} = {ForceConverter.GetDisplayString(tempForces.TotalTensionForce)}\n" +
            $"z = {UnitService.GeometryConverter.GetDisplayString(tempForces.Z)}\n" +
            $"λ = {rectangularStress.Lambda}\n" +
            $"x = {UnitService.GeometryConverter.GetDisplayString(calculation.GetNeutralAxisDepth())}\n" +
            $"{GetSigmaSToolTipText(stressList)}"
        };
    }

    private void SetDefaultStress(ConcreteSectionCalculator calculation, double imageSize)
    {
        var canvas = new Canvas() { Height = imageSize, Width = imageSize };
        canvas.UpdateCanvasActualSize();

        var stressList = calculation.GetReinforcementContribution()
            .Select(item => (item.Depth, item.EffectiveStress))
            .Distinct();

        // The concrete stress distribution over the compression zone is derived from the neutral
        // axis depth. Only this path needs it, because the rectangular path draws a uniform block
        // instead.
        var listStress = calculation.StressStrainRelations.GetStressDistributionRelation(calculation.GetNeutralAxisDepth());

        Forces tempForces = calculation.GetForces();

        _drawingServices.GetStressAxisDrawing(canvas,
            calculation.GetTotalRotatedConcreteSectionDepth(),
            calculation.GetNeutralAxisDepth(),
            stressList,
            listStress,
            tempForces.TotalTensionForce,
            tempForces.TotalCompressionForce,
            tempForces.DepthTension,
            tempForces.DepthCompression,
            calculation.GetNeutralAxisAngleInDegrees());

        this.StressAxisImage.Source = canvas.GetRenderTargetBitmap();
        // Unlike the rectangular tooltip, this one has no η, f_cd or λ lines, because those values
        // belong only to the rectangular block relation.
        this.StressAxisImage.ToolTip = new TextBlockWithSubscript() {
            SubscriptText = $"F_{{c}} = {ForceConverter.GetDisplayString(tempForces.TotalCompressionForce)}\n" +
            $"F_{{t}} = {ForceConverter.GetDisplayString(tempForces.TotalTensionForce)}\n" +
            $"z = {UnitService.GeometryConverter.GetDisplayString(tempForces.Z)}\n" +
            $"x = {UnitService.GeometryConverter.GetDisplayString(calculation.GetNeutralAxisDepth())}\n" +
            $"{GetSigmaSToolTipText(stressList)}"
        };
    }

    private void SetTexter(ConcreteSectionCalculator calculation)
    {
        this.NeutralText.SubscriptText = $"x={UnitService.GeometryConverter.GetDisplayString(calculation.GetNeutralAxisDepth())}";

        // The angle is rounded to two decimals before comparing, so 179.996 becomes 180.00 and
        // gets no label. At 0 or ±180 degrees the label is left unset, and it keeps whatever text
        // the markup gave it. A value such as 45.456 rounds to 45.46 and is shown as "45°".
        var neutralAxisAngleInDegrees = double.Round(calculation.GetNeutralAxisAngleInDegrees(), 2);
        if (neutralAxisAngleInDegrees != 0d &&
            neutralAxisAngleInDegrees != 180d && 
            neutralAxisAngleInDegrees != -180d)
            this.NeutralAnglesText.SubscriptText = $"Neutral axis angle={neutralAxisAngleInDegrees.ToString("N0")}°";
    }

    /// <summary>
    /// Lists steel stresses by depth, ordered from the smallest depth up. Bars whose depths round
    /// to the same displayed value are merged, and the first in source order is kept. Lines are
    /// separated by newlines with no trailing one, so an empty input returns an empty string.
    /// </summary>
    private string GetSigmaSToolTipText(IEnumerable<(double Depth, double Stress)> stress)
    {
        var list = stress.DistinctBy(x => UnitService.GeometryConverter.GetDisplayDouble(x.Depth)).OrderBy(item => item.Depth).ToList();
        var stringBuilder = new System.Text.StringBuilder();
        for (var i = 0; i < list.Count; i++)
        {
            // The depth uses the geometry converter and the stress uses the stress converter, so
            // both follow the UnitService units.
            stringBuilder.Append($"𝜎_{{s}}({UnitService.GeometryConverter.GetDisplayString(list[i].Depth)}) = {StressConverter.GetDisplayString(list[i].Stress)}");
            if (i < list.Count - 1)
                stringBuilder.Append("\n");
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Same merging and ordering rules as the stress text, but strains are plain numbers printed
    /// with four decimals and no unit converter.
    /// </summary>
    private string GetEpsilonSToolTipText(IEnumerable<(double Depth, double Strain)> strain)
    {
        var list = strain.DistinctBy(x => UnitService.GeometryConverter.GetDisplayDouble(x.Depth)).OrderBy(item => item.Depth).ToList();
        var stringBuilder = new System.Text.StringBuilder();
        for (var i = 0; i < list.Count; i++)
        {
            // The same N4 format as the top concrete strain lets steel and concrete strains be
            // compared directly in the tooltip.
            stringBuilder.Append($"ε_{{s}}({UnitService.GeometryConverter.GetDisplayString(list[i].Depth)}) = {list[i].Strain.ToString("N4")}");
            if (i < list.Count - 1)
                stringBuilder.Append("\n");
        }
        return stringBuilder.ToString();
    }
}
