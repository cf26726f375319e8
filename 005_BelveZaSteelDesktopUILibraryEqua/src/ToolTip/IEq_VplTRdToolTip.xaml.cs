/*
 * Fills a WPF tooltip for a combined torsion-and-shear resistance equation. After the XAML
 * controls load, the equation number is written unconditionally. The model's runtime type then
 * chooses which stresses and factors appear in the main block, ending with V_pl,Rd. Stresses use
 * the stress converter, the resistance uses the force converter, and GammaM0 is printed with two
 * decimals.
 */
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.DesktopUI.Library.UIAddons;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_7_Torsion.TorsionAndShear;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Steel.DesktopUI.Library.Equations.ToolTip
{
    public partial class IEq_VplTRdToolTip : UserControl
    {
        /// <summary>
        /// Read from UnitService.Default once per instance.
        /// </summary>
        private readonly UnitService _unitService = UnitService.Default;

        public IEq_VplTRdToolTip(IEq_VplTRd Eq)
        {
            // Must run before the header assignment, which needs HeaderTextBlock to exist.
            InitializeComponent();

            // Set once before the switch because every case shares it. Eq is read before any type
            // check, so a null argument throws NullReferenceException here rather than leaving the
            // control blank.
            HeaderTextBlock.Text = Eq.EquationNo;

            // Eq6_26 and Eq6_28 produce identical four-line text. Eq6_27 adds τ_W,Ed as a second
            // line, for five. An unmatched type keeps the header but leaves MainTextBlock
            // unchanged.
            switch (Eq)
            {
                case Eq6_26_VplTRd eq:
                    {
                        // tauTEd and Fy both go through StressConverter, so they appear in the
                        // same unit and can be compared directly in the tooltip.
                        MainTextBlock.Text = $"τ_{{t,Ed}} = {_unitService.StressConverter.GetDisplayString(eq.tauTEd, showUnits: true)}" +
                                             $"\nf_{{y}} = {_unitService.StressConverter.GetDisplayString(eq.Fy, showUnits: true)}" +
                                             $"\nϒ_{{M0}} = {eq.GammaM0:N2}" +
                                             $"\nV_{{pl,Rd}} = {_unitService.ForceConverter.GetDisplayString(eq.VplRd, showUnits: true)}";
                    }
                    break;
                case Eq6_27_VplTRd eq:
                    {
                        // tauWEd sits between tauTEd and Fy, so the two τ lines appear together.
                        MainTextBlock.Text = $"τ_{{t,Ed}} = {_unitService.StressConverter.GetDisplayString(eq.tauTEd, showUnits: true)}" +
                                             $"\nτ_{{W,Ed}} = {_unitService.StressConverter.GetDisplayString(eq.tauWEd, showUnits: true)}" +
                                             $"\nf_{{y}} = {_unitService.StressConverter.GetDisplayString(eq.Fy, showUnits: true)}" +
                                             $"\nϒ_{{M0}} = {eq.GammaM0:N2}" +
                                             $"\nV_{{pl,Rd}} = {_unitService.ForceConverter.GetDisplayString(eq.VplRd, showUnits: true)}";
                    }
                    break;
                case Eq6_28_VplTRd eq:
                    {
                        MainTextBlock.Text = $"τ_{{t,Ed}} = {_unitService.StressConverter.GetDisplayString(eq.tauTEd, showUnits: true)}" +
                                             $"\nf_{{y}} = {_unitService.StressConverter.GetDisplayString(eq.Fy, showUnits: true)}" +
                                             $"\nϒ_{{M0}} = {eq.GammaM0:N2}" +
                                             $"\nV_{{pl,Rd}} = {_unitService.ForceConverter.GetDisplayString(eq.VplRd, showUnits: true)}";
                    }
                    break;
            }
        }
    }
}
