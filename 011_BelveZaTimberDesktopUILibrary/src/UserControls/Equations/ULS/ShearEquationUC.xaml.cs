/*
 * Fills the ULS shear panel from a shear check model. It renders the design shear stress, the
 * design resistance and the Eq 6.13 utilization from LaTeX into images, shows kcr and kmod as
 * text, and attaches tooltips listing the values behind each equation. The axis letter for the
 * stress tooltip and the τ label in the utilization tooltip come from GetDescriptions. That call
 * runs before any image is built, so an unsupported model type throws before rendering starts.
 */
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Tooltips;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_7_Shear;
using EvmeLia.Migradoc.Library.Factories;
using System;
using System.Windows;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.ULS
{
    /// <summary>
    /// Interaction logic for ShearEquationUC.xaml
    /// </summary>
    public partial class ShearEquationUC
    {

        public ShearEquationUC(Section6_1_7Base model, BelveZa.Library.Models.LoadCombination loadCombination)
        {
            InitializeComponent();

            Title.Text = model.Description;

            // Sectional Force Location
            LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination, UnitService.XAxesConverter, UnitService.ForceConverter);

            // Descriptions
            var (axis, tauDescription) = GetDescriptions(model);

            // τ
            string latexString = model.Eq_TauD.GetEquationLatexStringWithResults(UnitService.StressConverter);
            TauDImage.Source = EquationImageFactory.GetEquationsAsImage(latexString, fontName: "Segoe UI");

            // fᵥ
            string latexString2 = model.Eq2_17_DesignResistance.GetEquationLatexStringWithResults(UnitService.StressConverter);
            ResistanceImage.Source = EquationImageFactory.GetEquationsAsImage(latexString2, fontName: "Segoe UI");

            // Utilization
            string latexString3 = model.Eq6_13_ShearUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
            UtilizationImage.Source = EquationImageFactory.GetEquationsAsImage(latexString3, fontName: "Segoe UI");

            // kcr is formatted with two decimals, so 0.666 displays as 0.67.
            kcrTextBlock.SubscriptText = $"k_{{cr}} = {model.kcr.ToString("N2")}";

            // kMod
            KModTextBlock.SubscriptText = model.Eq_kMod.GetkModString();

            // Tooltips 
            TauDImage.ToolTip = model.Eq_TauD.GetToolTipText(axis);

            // The string passed is the symbol the resistance tooltip uses for the characteristic
            // strength.
            var fT0dToolTipText = model.Eq2_17_DesignResistance.GetToolTip("f_{vk}");
            ResistanceImage.ToolTip = fT0dToolTipText; ;

            // The utilization tooltip shows τ under the axis-specific label from GetDescriptions
            // and fvd on a second line, both read from the utilization equation and formatted by
            // the stress converter.
            var utilizationToolTipText = new SimpleToolTip(model.Eq6_13_ShearUtilization.Equation, variableValues: $"{tauDescription} = {UnitService.StressConverter.GetDisplayString(model.Eq6_13_ShearUtilization.tau_d)}" + "\n" + $"f_{{vd}} = {UnitService.StressConverter.GetDisplayString(model.Eq6_13_ShearUtilization.fvd)}");
            UtilizationImage.ToolTip = utilizationToolTipText;
        }

        /// <summary>
        /// Maps the concrete model type to its axis letter and τ subscript label, testing z before
        /// y. Any other subclass of Section6_1_7Base makes the constructor throw.
        /// </summary>
        private (string axis, string sigmaDescription) GetDescriptions(Section6_1_7Base model)
        {
            if (model is Section6_1_7ZAxis)
            {
                return ("z", "τ_{z,d}");
            }
            if (model is Section6_1_7YAxis)
            {
                return ("y", "τ_{y,d}");
            }


            throw new Exception($"Unknown Shear check type - {model.GetType()}");
        }
    }




}
