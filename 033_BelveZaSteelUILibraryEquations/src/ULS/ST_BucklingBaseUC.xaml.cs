/*
 * Shows a buckling resistance check for either flexural or torsional buckling. Each public
 * constructor first chains to the private constructor, which loads the XAML, sets the title, and
 * writes either the N_Ed and location line or the model's message with the grid collapsed. The
 * public body then returns early unless the model is prone to buckling and its section result
 * exists. After that check, it fills the shared images through SetResults and writes its own N_cr
 * and χ labels.
 */
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.Buckling;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling;
using BelveZa.Steel.UI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Library.Services;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Steel.UI.Library.Equations.ULS
{
    /// <summary>
    /// Interaction logic for ST_BucklingBaseUC.xaml
    /// </summary>
    public partial class ST_BucklingBaseUC : UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;

        /// <summary>
        /// Flexural buckling: N_b,Rd, the utilization, then N_cr and χ.
        /// </summary>
        public ST_BucklingBaseUC(ST_BucklingBase model, LoadCombination LoadCombination)
            : this(model, LoadCombination, model.IsProneToBuckling, model.GetMessage)
        {
            // Both conditions are needed. If the member is not prone to buckling, the grid is
            // already collapsed. If Section6_3_1 is null, reading its equations would throw a
            // NullReferenceException.
            if (!model.IsProneToBuckling || model.Section6_3_1 == null) return;
            SetResults(model.Section6_3_1.Eq_NbRd, model.Section6_3_1.Eq6_46_BucklingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter));
            NcrTextBlock.Text = "N_{cr} = " + _unitService.ForceConverter.GetDisplayString(model.Ncr);
            chiTextBlock.Text = "χ = " + model.Section6_3_1.Eq6_49_Chi.Chi.ToString("N3");
        }

        /// <summary>
        /// Torsional buckling: as flexural buckling but with N_cr,T and χ_T.
        /// </summary>
        public ST_BucklingBaseUC(ST_TorsionalBucklingBase model, LoadCombination LoadCombination)
            : this(model, LoadCombination, model.IsProneToBuckling, model.GetMessage)
        {
            // Same guard as the flexural case, but it checks the torsional section result
            // Section6_3_1_4.
            if (!model.IsProneToBuckling || model.Section6_3_1_4 == null) return;
            SetResults(model.Section6_3_1_4.Eq_NbRd, model.Section6_3_1_4.Eq6_46_BucklingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter));
            NcrTextBlock.Text = "N_{cr,T} = " + _unitService.ForceConverter.GetDisplayString(model.Ncr_T);
            chiTextBlock.Text = "χ_{T} = " + model.Section6_3_1_4.Eq6_49_Chi.Chi.ToString("N3");
        }

        /// <summary>
        /// Fills the N_b,Rd image and its f_y and γ_M1 tooltip, then the utilization image. It
        /// works on the IEq_NbRd interface, so flexural and torsional results share it, and it
        /// expects the utilization LaTeX to be prepared already.
        /// </summary>
        private void SetResults(IEq_NbRd eq_NbRd, string utilizationLatex)
        {
            EquationImage.Source = CalculationDetailsHelper.GetEquationAsImage(eq_NbRd.GetEquationLatexStringWithResults(_unitService.ForceConverter));
            EquationImage.ToolTip = new SimpleToolTip(eq_NbRd.EquationNo,
                "f_{y} = " + _unitService.StressConverter.GetDisplayString(eq_NbRd.Fy) + "\nϒ_{M1} = " + eq_NbRd.GammaM1.ToString("N3"));
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(utilizationLatex);
        }

        /// <summary>
        /// Runs before either public constructor body, so named XAML elements exist before anything
        /// is written to them. The message is passed as a delegate because the two model types
        /// expose it as separate members.
        /// </summary>
        private ST_BucklingBaseUC(ISteelCalculation model, LoadCombination LoadCombination, bool isProneToBuckling, Func<IUnitConverter<Force>, string> GetMessage)
        {
            InitializeComponent();
            Title.Text = model.Description;

            if(isProneToBuckling)
            {
                // The location line starts with the axial force N_Ed taken from the beam section's
                // sectional forces. The doubled braces make the interpolated string output literal
                // "{Ed}".
                LocationTextBlock.Text = $"N_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.BeamSection.SectionalForce.NEd)}, " +
                                         $"{EquationDetailsHelpers.GetLocationString(model, LoadCombination)}";

            }
            else
            {
                // The message receives the force converter so any forces it contains appear in the
                // user's display unit.
                LocationTextBlock.Text = GetMessage(_unitService.ForceConverter);
                Grid.Visibility = Visibility.Collapsed;
            }
        }


    }
}
