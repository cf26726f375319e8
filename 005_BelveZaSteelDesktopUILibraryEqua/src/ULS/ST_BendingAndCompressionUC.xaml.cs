/*
 * Fills the combined bending-and-compression view for either axis. One constructor takes the
 * y-axis check and reads Eq6_61CombinedUtilization, and the other takes the z-axis check and reads
 * Eq6_62CombinedUtilization. Both follow the same steps when buckling applies. The location line
 * lists N_Ed, M_y,Ed and M_z,Ed with the load-combination location. The utilization equation is
 * rendered to an image whose tooltip lists the terms of the interaction formula, and the two
 * interaction factors are shown as text. When buckling does not apply, the model's Message
 * replaces the location line and the results Grid is collapsed.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.DesktopUI.Library.Equations.Extensions;
using BelveZa.Steel.DesktopUI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.BendingAndCompression;
using BelveZa.Steel.Library.Models.Interfaces;

namespace BelveZa.Steel.DesktopUI.Library.Equations.ULS;
public partial class ST_BendingAndCompressionUC
{
    private readonly UnitService _unitService = UnitService.Default;
    /// <summary>
    /// Y-axis variant: the interaction factors shown are k_yy and k_yz, and χ_Y is the reduction
    /// factor listed in the tooltip.
    /// </summary>
    public ST_BendingAndCompressionUC(ST1320_BendingAndCompressionYAxis model, LoadCombination LoadCombination)
    {
        InitializeComponent();
        Title.Text = model.Description;
        if (model.IsProneToBuckling)
        {
            // Forces go through ForceConverter and moments through BendingMomentConverter, so each
            // value is shown in the units the shared UnitService is set to. The location suffix
            // comes from EquationDetailsHelpers.GetLocationString for this model and combination.
            LocationTextBlock.Text = $"N_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.Section6_3_3.Eq6_61CombinedUtilization.NEd)}, " +
                $"M_{{y,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_3.Eq6_61CombinedUtilization.MyEd)}, " +
                $"M_{{z,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_3.Eq6_61CombinedUtilization.MzEd)}, {EquationDetailsHelpers.GetLocationString(model, LoadCombination)}";
            // The utilization converter is passed so that the result inside the LaTeX string is
            // formatted by that converter rather than written as a raw number.
            string eq1 = model.Section6_3_3.Eq6_61CombinedUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage1.Source = CalculationDetailsHelper.GetEquationAsImage(eq1);
            // The tooltip lists the terms one per line. Dimensionless factors use N3, so a k_yy of
            // 0.98765 shows as 0.988, while forces and moments carry converter formatting.
            UtilizationImage1.ToolTip = new SimpleToolTip(model.Section6_3_3.Eq6_61CombinedUtilization.EquationNo, $"N_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.Section6_3_3.Eq6_61CombinedUtilization.NEd)}" +
                    $"\nχ_{{Y}} = {model.Section6_3_3.Eq6_61CombinedUtilization.ChiY:N3}" +
                    $"\nN_{{Rk}} = {_unitService.ForceConverter.GetDisplayString(model.Section6_3_3.Eq6_61CombinedUtilization.NRk)}" +
                    $"\nk_{{yy}} = {model.Section6_3_3.Eq6_61CombinedUtilization.kyy:N3}" +
                    $"\nM_{{y,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_3.Eq6_61CombinedUtilization.MyEd)}" +
                    $"\nΔM_{{y,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_3.Eq6_61CombinedUtilization.DeltaMyEd)}" +
                    $"\nM_{{y,Rk}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_3.Eq6_61CombinedUtilization.MyRk)}"+
                    $"\nχ_{{LT}} = {model.Section6_3_3.Eq6_61CombinedUtilization.ChiLT:N3}" +
                    $"\nk_{{yz}} = {model.Section6_3_3.Eq6_61CombinedUtilization.kyz:N3}" +
                    $"\nM_{{z,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_3.Eq6_61CombinedUtilization.MzEd)}" +
                    $"\nΔM_{{z,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_3.Eq6_61CombinedUtilization.DeltaMzEd)}" +
                    $"\nM_{{z,Rk}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_3.Eq6_61CombinedUtilization.MzRk)}" +
                    $"\nϒ_{{M1}} = {model.Section6_3_3.Eq6_61CombinedUtilization.GammaM1:N3}");

            // Kij1TextBlock and Kij2TextBlock are used by both constructors; here they hold the
            // y-row factors k_yy and k_yz.
            Kij1TextBlock.Text = $"k_{{yy}} = {model.Section6_3_3.Eq6_61CombinedUtilization.kyy:N3}";
            Kij2TextBlock.Text = $"k_{{yz}} = {model.Section6_3_3.Eq6_61CombinedUtilization.kyz:N3}";
        }
        else
        {
            // Only the message stays visible; collapsing Grid hides the result controls, which are
            // never filled on this path.
            LocationTextBlock.Text = model.Message;
            Grid.Visibility = System.Windows.Visibility.Collapsed;
        }
    }

    /// <summary>
    /// Z-axis variant: same layout, but it reads Eq6_62CombinedUtilization, lists χ_Z and shows
    /// k_zy and k_zz.
    /// </summary>
    public ST_BendingAndCompressionUC(ST1321_BendingAndCompressionZAxis model, LoadCombination LoadCombination)
    {
        InitializeComponent();
        Title.Text = model.Description;
        if (model.IsProneToBuckling)
        {
            LocationTextBlock.Text = $"N_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.Section6_3_3.Eq6_62CombinedUtilization.NEd)}, "+
                $"M_{{y,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_3.Eq6_62CombinedUtilization.MyEd)}, " +
                $"M_{{z,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_3.Eq6_62CombinedUtilization.MzEd)}, {EquationDetailsHelpers.GetLocationString(model, LoadCombination)}";

            string eq1  = model.Section6_3_3.Eq6_62CombinedUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage1.Source = CalculationDetailsHelper.GetEquationAsImage(eq1);
            // The terms follow the same order as the y-axis tooltip; only χ_Z and the k_zy and
            // k_zz factors differ, so the two tooltips line up row for row.
            UtilizationImage1.ToolTip = new SimpleToolTip(model.Section6_3_3.Eq6_62CombinedUtilization.EquationNo, $"N_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.Section6_3_3.Eq6_62CombinedUtilization.NEd)}" +
                    $"\nχ_{{Z}} = {model.Section6_3_3.Eq6_62CombinedUtilization.ChiZ:N3}" +
                    $"\nN_{{Rk}} = {_unitService.ForceConverter.GetDisplayString(model.Section6_3_3.Eq6_62CombinedUtilization.NRk)}" +
                    $"\nk_{{zy}} = {model.Section6_3_3.Eq6_62CombinedUtilization.kzy:N3}" +
                    $"\nM_{{y,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_3.Eq6_62CombinedUtilization.MyEd)}" +
                    $"\nΔM_{{y,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_3.Eq6_62CombinedUtilization.DeltaMyEd)}" +
                    $"\nM_{{y,Rk}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_3.Eq6_62CombinedUtilization.MyRk)}"+
                    $"\nχ_{{LT}} = {model.Section6_3_3.Eq6_62CombinedUtilization.ChiLT:N3}" +
                    $"\nk_{{zz}} = {model.Section6_3_3.Eq6_62CombinedUtilization.kzz:N3}" +
                    $"\nM_{{z,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_3.Eq6_62CombinedUtilization.MzEd)}" +
                    $"\nΔM_{{z,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_3.Eq6_62CombinedUtilization.DeltaMzEd)}" +
                    $"\nM_{{z,Rk}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_3.Eq6_62CombinedUtilization.MzRk)}" +
                    $"\nϒ_{{M1}} = {model.Section6_3_3.Eq6_62CombinedUtilization.GammaM1:N3}");
            // These are the same two text blocks as in the y-axis case, now holding the z-row
            // factors.
            Kij1TextBlock.Text = $"k_{{zy}} = {model.Section6_3_3.Eq6_62CombinedUtilization.kzy:N3}";
            Kij2TextBlock.Text = $"k_{{zz}} = {model.Section6_3_3.Eq6_62CombinedUtilization.kzz:N3}";
        }
        else
        {
            LocationTextBlock.Text = model.Message;
            Grid.Visibility = System.Windows.Visibility.Collapsed;
        }
    }
}
