/*
 * Builds a read-only WPF panel for the combined axial force and biaxial bending check of one
 * cross-section under one load combination. The constructor reads the checker model once and
 * copies its values into named elements: title, location text, the utilization equation and the
 * three resistances N_Rd, M_y,Rd and M_z,Rd. Each equation is composed as a LaTeX-style string and
 * turned into an image by CalculationDetailsHelper. All numbers pass through the shared
 * UnitService converters, so the displayed units follow that service.
 */
using System.Windows.Controls;
using BelveZa.Steel.DesktopUI.Library.Equations.Extensions;
using BelveZa.Steel.DesktopUI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndAxialForce;
using BelveZa.Library.Models;

namespace BelveZa.Steel.DesktopUI.Library.Equations.ULS
{
    public partial class CS1065_BendingAndAxialForceUC : UserControl
    {
        /// <summary>
        /// Taken once per instance from the default service; its converters decide how every force,
        /// moment, position and utilization value below is formatted.
        /// </summary>
        private readonly UnitService _unitService = UnitService.Default;

        public CS1065_BendingAndAxialForceUC(CS1065_BendingAndAxialForce model, LoadCombination LoadCombination)
        {
            // Must run first, because Title, LocationTextBlock and the image elements are created
            // by it and are null before.
            InitializeComponent();
            Title.Text = model.Description;
            // The model builds the location text itself from the load combination, using
            // converters for position, force and moment.
            LocationTextBlock.Text = model.GetSectionalForceLocationString(
                LoadCombination,
                _unitService.XAxesConverter,
                _unitService.ForceConverter,
                _unitService.BendingMomentConverter);

            // Utilization
            var UtilizationString = model.Section6_2_9_2_Class1_2.Eq6_2AxialAndBendingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            // Only the Class 1/2 result object is read; the returned string already carries the
            // computed numbers, so no values are added here.
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(UtilizationString);

            // NRd
            var NRdString = "N_{Rd} = " + _unitService.ForceConverter.GetDisplayString(model.Section6_2_9_2_Class1_2.Eq6_2AxialAndBendingUtilization.NRd);
            // Each resistance line is a fixed symbol plus the converted value, e.g. "N_{Rd} = "
            // followed by the force display string.
            Equation1Image.Source = CalculationDetailsHelper.GetEquationAsImage(NRdString);

            // MyRd
            var MyRdString = "M_{y,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_2_Class1_2.Eq6_2AxialAndBendingUtilization.MyRd);
            Equation2Image.Source = CalculationDetailsHelper.GetEquationAsImage(MyRdString);

            // MzRd
            var MzRdString = "M_{z,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_2_Class1_2.Eq6_2AxialAndBendingUtilization.MzRd);
            // Resistances come from the same utilization object as the tooltip below, so image and
            // tooltip show identical N_Rd, M_y,Rd and M_z,Rd values.
            Equation3Image.Source = CalculationDetailsHelper.GetEquationAsImage(MzRdString);

            // Tool tip
            UtilizationImage.ToolTip = new SimpleToolTip(model.Section6_2_9_2_Class1_2.Eq6_2AxialAndBendingUtilization.EquationNo,
                $"N_{{Ed}} = {_unitService.ForceConverter.GetDisplayString( model.Section6_2_9_2_Class1_2.Eq6_2AxialAndBendingUtilization.NEd)}" +
                $"\nN_{{Rd}} = {_unitService.ForceConverter.GetDisplayString( model.Section6_2_9_2_Class1_2.Eq6_2AxialAndBendingUtilization.NRd)}" +
                $"\nM_{{y,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_2_Class1_2.Eq6_2AxialAndBendingUtilization.MyEd)}" +
                $"\nM_{{y,Rd}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_2_Class1_2.Eq6_2AxialAndBendingUtilization.MyRd)}" +
                $"\nM_{{z,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString( model.Section6_2_9_2_Class1_2.Eq6_2AxialAndBendingUtilization.MzEd)}" +
                $"\nM_{{z,Rd}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_2_Class1_2.Eq6_2AxialAndBendingUtilization.MzRd)}");
        }
    }
}
