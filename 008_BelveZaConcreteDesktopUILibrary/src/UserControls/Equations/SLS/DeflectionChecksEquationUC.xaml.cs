/*
 * Builds the deflection check panel for a deflection result, with or without a load combination.
 * It fills the location, beam type, deflection and reference-length texts, then renders the
 * relative-deflection LaTeX as an image. Next it shows the non-zero displacement parts of the beam
 * section's sectional force and collapses the grid rows whose parts are both zero. Lengths are
 * formatted through the statically imported UnitService converters.
 */
using static BelveZa.Concrete.DesktopUI.Library.Services.UnitService;
using BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Extension;
using BelveZa.Concrete.Library.EN1992_1_1.Section7_4_Deflection;
using BelveZa.Library.Models;
using EvmeLia.Migradoc.Library.Factories;
using System.Windows.Controls;


namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.SLS;

/// <summary>
/// Interaction logic for DeflectionChecksEquationUC.xaml
/// </summary>
public partial class DeflectionChecksEquationUC : UserControl
{
    public DeflectionChecksEquationUC(SE_DeflectionBase model, LoadCombination? loadCombination)
    {
        InitializeComponent();
        Title.Text = model.Description;
        LocationTextBlock.Text = model.GetSectionalForceLocationString(loadCombination, XAxesConverter);
        BeamTypeText1.Text = model.BeamSection.BeamType.ToString();
        UText1.SubscriptText = model.GetDeflectionString(GeometryConverter, true);
        RefLengthText1.Text = "L = " + XAxesConverter.GetDisplayString(model.ReferenceLength);
        string latex1;
        // With no load combination, the relative-deflection equation is rendered without limits;
        // with one, the limits are included.
        if (loadCombination == null)
        {
            latex1 = model.GetRelativeDeflectionLatexStringWithResults(GeometryConverter, withLimits: false);
        }
        else
        { latex1 = model.GetRelativeDeflectionLatexStringWithResults(GeometryConverter, withLimits: true); }
        

        UtilizationImage1.Source = EquationImageFactory.GetEquationsAsImage(latex1);

        // Each displacement label is filled only when its value is non-zero, so zero parts keep
        // their XAML defaults.
        if (model.BeamSection.SectionalForce.UzEd != 0) UzEdText2.SubscriptText = "u_{z,Ed} = " + GeometryConverter.GetDisplayString(model.BeamSection.SectionalForce.UzEd);
        if (model.BeamSection.SectionalForce.UzShrinkage != 0) ShrinkText2.SubscriptText = "u_{z,Shrinkage} = " + GeometryConverter.GetDisplayString(model.BeamSection.SectionalForce.UzShrinkage);
        if (model.BeamSection.SectionalForce.UyEd != 0) UyEdText2.SubscriptText = "u_{y,Ed} = " + GeometryConverter.GetDisplayString(model.BeamSection.SectionalForce.UyEd);
        if (model.BeamSection.SectionalForce.UyShrinkage != 0) ShrinkText3.SubscriptText = "u_{y,Shrinkage} = " + GeometryConverter.GetDisplayString(model.BeamSection.SectionalForce.UyShrinkage);
        // A row collapses to zero height only when both of its parts are zero. For example, UyEd =
        // 0 and UyShrinkage = 0 hide the y row, while a single non-zero value keeps it visible.
        if (model.BeamSection.SectionalForce.UyEd == 0 && model.BeamSection.SectionalForce.UyShrinkage == 0) UyRow.Height = new System.Windows.GridLength(0);
        if (model.BeamSection.SectionalForce.UzEd == 0 && model.BeamSection.SectionalForce.UzShrinkage == 0) UzRow.Height = new System.Windows.GridLength(0);
    }
}
