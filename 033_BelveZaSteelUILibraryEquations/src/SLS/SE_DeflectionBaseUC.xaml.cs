/*
 * Shows a deflection check: title, location, beam type, the deflection u and reference length L
 * formatted by the default unit service, and a rendered relative-deflection equation. The two unit
 * strings ask the converters to include units through their true argument.
 */
namespace BelveZa.Steel.UI.Library.Equations.SLS
{
    using BelveZa.Steel.Library.EN1993_1_1.Section7_2_SLS;
    using BelveZa.Steel.Library.Models;
    using BelveZa.Steel.DesktopUI.Library.Services;
    using BelveZa.Library.Services;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SE_DeflectionBaseUC.xaml
    /// </summary>
    public partial class SE_DeflectionBaseUC : UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;
        public SE_DeflectionBaseUC(SE_DeflectionBase model, LoadCombination? LoadCombination)
        {
            InitializeComponent();

            //Define title
            Title.Text = model.Description;
            // The location text is built from both the model and the optional load combination, so
            // a null combination is passed on as is.
            LocationTextBlock.Text = EquationDetailsHelpers.GetLocationString(model, LoadCombination);

            // define utilization text
            BeamTypeText1.Text = model.BeamSection.BeamType.ToString();
            UzEdText1.Text = $"u = {_unitService.GeometryConverter.GetDisplayString(model.U, true)}";

            // L goes through the X-axis converter, not the geometry converter used for u, so the
            // two may be shown in different units.
            RefLengthText1.Text = $"L = {_unitService.XAxesConverter.GetDisplayString(model.ReferenceLength, true)}";
            string UtilizationTextLatexString1;
            // The branches differ only in the last argument, which is true exactly when a load
            // combination was supplied.
            if (LoadCombination == null)
            {
                UtilizationTextLatexString1 = model.GetRelativeDeflectionLatexStringWithResults(_unitService.RelativeDeflectionConverter, _unitService.GeometryConverter, false);
            }
            else
            {
                UtilizationTextLatexString1 = model.GetRelativeDeflectionLatexStringWithResults(_unitService.RelativeDeflectionConverter, _unitService.GeometryConverter, true);
            }
            UtilizationImage1.Source = CalculationDetailsHelper.GetEquationAsImage(UtilizationTextLatexString1);
        }
    }
}
