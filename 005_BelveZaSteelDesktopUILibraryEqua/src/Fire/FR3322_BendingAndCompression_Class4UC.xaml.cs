/*
 * Builds a read-only detail view for a combined bending-and-compression fire check on a Class 4
 * section, filling named XAML elements from a model whose two equation objects, Eq4_21cClass4 and
 * Eq4_21dClass4, carry the computed values. All work happens once in the constructor:
 * InitializeComponent runs first so the named elements exist, then it sets the header text, two
 * equation images with their tooltips, and three factor labels. Values with units go through the
 * converters of the shared default UnitService, and dimensionless factors are shown with three
 * decimals. Construction throws if the two equations disagree on k_z.
 */
using BelveZa.Steel.DesktopUI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndCompression;
using BelveZa.Library.Models;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Steel.DesktopUI.Library.Equations.Fire
{
    /// <summary>
    /// Interaction logic for FR3322_BendingAndCompression_Class4UC.xaml
    /// </summary>
    public partial class FR3322_BendingAndCompression_Class4UC : UserControl
    {
        /// <summary>
        /// Taken from UnitService.Default, so every display string below follows the units that
        /// shared instance is set to.
        /// </summary>
        private readonly UnitService _unitService = UnitService.Default;
        public FR3322_BendingAndCompression_Class4UC(FR3322_BendingAndCompression_Class4 model, LoadCombination LoadCombination)
        {
            // Must precede every element access below, since the XAML-named fields such as Title
            // are only assigned by it.
            InitializeComponent();

            Title.Text = model.Description;

            // The header lists the section's design axial force and both bending moments, then the
            // helper's location text. Doubled braces in the interpolated string yield literal
            // braces, so N_{{Ed}} becomes the LaTeX-style N_{Ed}.
            LocationTextBlock.Text = $"N_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.BeamSection.SectionalForce.NEd)}, M_{{y,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MyEd)}, M_{{z,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MzEd)}, {EquationDetailsHelpers.GetLocationString(model, LoadCombination)}";





            //Utilization Image
            String latex1 = model.Eq4_21cClass4.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            // Each equation is turned into an image from its LaTeX with results filled in,
            // formatted through the utilization converter rather than a force or moment converter.
            UtilizationImage1.Source = CalculationDetailsHelper.GetEquationAsImage(latex1, 15);

            String latex2 = model.Eq4_21dClass4.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage2.Source = CalculationDetailsHelper.GetEquationAsImage(latex2, 15);

            // Lists each input of Eq4_21cClass4 on its own line, grouped as axial terms, y-axis
            // bending, z-axis bending and material factors. Quantities with units use the matching
            // converter, while pure factors use ToString("N3"), so 0.85 shows as 0.850 with
            // culture-dependent separators.
            UtilizationImage1.ToolTip = new SimpleToolTip(model.Eq4_21cClass4.EquationNo,
                $"N_{{fi,Ed}} = {_unitService.ForceConverter.GetDisplayString(model.Eq4_21cClass4.NfiEd)}" +
                $"\nχ_{{min,Fi}} = {model.Eq4_21cClass4.ChiMinFi.ToString("N3")}" +
                $"\nA_{{eff}} = {_unitService.AreaConverter.GetDisplayString(model.Eq4_21cClass4.Aeff)}" +
                
                $"\nk_{{y}} = {model.Eq4_21cClass4.ky.ToString("N3")}" +
                $"\nM_{{y,fi,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Eq4_21cClass4.MyfiEd)}" +
                $"\nΔM_{{y,fi,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Eq4_21cClass4.DeltaMyEd)}" +
                $"\nW_{{eff,y}} = {_unitService.SectionModulusConverter.GetDisplayString(model.Eq4_21cClass4.Weffy)}" +

                $"\nk_{{z}} = {model.Eq4_21cClass4.kz.ToString("N3")}" +
                $"\nM_{{z,fi,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Eq4_21cClass4.MzfiEd)}" +
                $"\nΔM_{{z,fi,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Eq4_21cClass4.DeltaMzEd)}" +
                $"\nW_{{eff,z}} = {_unitService.SectionModulusConverter.GetDisplayString(model.Eq4_21cClass4.Weffz)}" +

                $"\nk_{{p,02,θ}} = {model.Eq4_21cClass4.kp02_Theta.ToString("N3")}" +
                $"\nf_{{y}} = {_unitService.StressConverter.GetDisplayString(model.Eq4_21cClass4.fy)}" +
                $"\nϒ_{{M,fi}} = {model.Eq4_21cClass4.GammaMfi.ToString("N3")}"
            );

            // Same layout for Eq4_21dClass4, but it uses χ_z,fi for the axial term and replaces
            // k_y with k_LT and χ_LT,fi for the y-axis bending terms.
            UtilizationImage2.ToolTip = new SimpleToolTip(model.Eq4_21dClass4.EquationNo,
               $"N_{{fi,Ed}} = {_unitService.ForceConverter.GetDisplayString(model.Eq4_21dClass4.NfiEd)}" +
               $"\nχ_{{z,Fi}} = {model.Eq4_21dClass4.ChiZFi.ToString("N3")}" +
               $"\nA = {_unitService.AreaConverter.GetDisplayString(model.Eq4_21dClass4.Aeff)}" +

               $"\nk_{{LT}} = {model.Eq4_21dClass4.kLT.ToString("N3")}" +
               $"\nM_{{y,fi,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Eq4_21dClass4.MyfiEd)}" +
               $"\nΔM_{{y,fi,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Eq4_21dClass4.DeltaMyEd)}" +
               $"\nW_{{eff,y}} = {_unitService.SectionModulusConverter.GetDisplayString(model.Eq4_21dClass4.Weffy)}" +

               $"\nχ_{{LTz,fi}} = {model.Eq4_21dClass4.ChiLTfi.ToString("N3")}" +
               $"\nk_{{z}} = {model.Eq4_21dClass4.kz.ToString("N3")}" +
               $"\nM_{{z,fi,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Eq4_21dClass4.MzfiEd)}" +
               $"\nΔM_{{z,fi,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Eq4_21dClass4.DeltaMzEd)}" +
               $"\nW_{{eff,z}} = {_unitService.SectionModulusConverter.GetDisplayString(model.Eq4_21dClass4.Weffz)}" +
               
               $"\nk_{{p,02,θ}} = {model.Eq4_21dClass4.kp02_Theta.ToString("N3")}" +
               $"\nf_{{y}} = {_unitService.StressConverter.GetDisplayString(model.Eq4_21dClass4.fy)}" +
               $"\nϒ_{{M,fi}} = {model.Eq4_21dClass4.GammaMfi.ToString("N3")}"
            );


            //Subscript parameters
            KyTextBlock.Text = $"k_{{y}} = {model.Eq4_21cClass4.ky.ToString("N3")}";
            // Only one k_z label exists, and it is taken from Eq4_21cClass4; the check below keeps
            // it consistent with Eq4_21dClass4.
            KzTextBlock.Text = $"k_{{z}} = {model.Eq4_21cClass4.kz.ToString("N3")}";
            KltTextBlock.Text = $"k_{{LT}} = {model.Eq4_21dClass4.kLT.ToString("N3")}";

            // Compares the two k_z values after N3 formatting, so differences beyond the third
            // decimal pass: for example, 0.9501 and 0.9504 both give 0.950. Any visible mismatch
            // aborts construction with an exception instead of showing a single k_z that fits only
            // one equation.
            if (model.Eq4_21cClass4.kz.ToString("N3") != model.Eq4_21dClass4.kz.ToString("N3")) { throw new Exception("Variable Kz on BendingAndCompression"); };
        }





    }
}
