/*
 * Renders the bending checks for one member and load combination as equation images in a WPF
 * control, for either a straight member model or a single-tapered beam model. Each constructor
 * sets the title and force-location text, then handles each bending axis separately. For an axis
 * whose design bending stress is nonzero, it turns the stress, resistance and utilization
 * equations into LaTeX strings with results. `EquationImageFactory` draws those strings into the
 * matching images, and tooltips are attached to them. The k_mod line is always filled, while the
 * k_m and k_{m,α} lines are shown only when the axis conditions below hold. GetUtilizationTooltip
 * builds the utilization tooltip from whichever stresses are nonzero.
 */
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Tooltips;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_6_Bending;
using BelveZa.Timber.Library.EN1995_1_1.Section6_4_2_SingleTaperedBeams;
using BelveZa.Timber.Library.Models;
using EvmeLia.Migradoc.Library.Factories;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.ULS;

/// <summary>
/// Interaction logic for BendingEquationUC.xaml
/// </summary>
public partial class BendingEquationUC : UserControl
{
    /// <summary>
    /// Builds the display from a `Section6_1_6` model, using Eq6_11 for strong-axis utilization and
    /// Eq6_12 for weak-axis utilization.
    /// </summary>
    public BendingEquationUC(Section6_1_6 model, BelveZa.Library.Models.LoadCombination loadCombination)
    {
        // InitializeComponent has to run first, because it creates the named XAML elements (Title,
        // the images, the text blocks) that every following line assigns to.
        InitializeComponent();
        Title.Text = model.Description;
        LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination,
            UnitService.XAxesConverter, UnitService.BendingMomentConverter);

        // The comparison with zero is exact, so any nonzero stress, including a negative one,
        // fills the strong-axis images. When the stress is zero these images keep no Source and no
        // tooltip.
        if (model.Eq_SigmaMyd.Sigma != 0) // If the uls design has sectional focres in strong axes. 
        {
            string SigmaMYd = model.Eq_SigmaMyd.GetEquationLatexStringWithResults(UnitService.StressConverter);
            SigmaMYdImage.Source = EquationImageFactory.GetEquationsAsImage(SigmaMYd);

            string ResistanceY = model.Eq2_17_DesignResistanceFmyd.GetEquationLatexStringWithResults(UnitService.StressConverter);
            ResistanceYImage.Source = EquationImageFactory.GetEquationsAsImage(ResistanceY);

            string U1 = model.Eq6_11_BendingUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
            UtilizationEq6_11Image.Source = EquationImageFactory.GetEquationsAsImage(U1);

            // The axis letter passed here labels the stress tooltip; the weak-axis block passes
            // "z" instead.
            SigmaMYdImage.ToolTip = model.Eq_SigmaMyd.GetToolTipText("y");
            ResistanceYImage.ToolTip = model.Eq2_17_DesignResistanceFmyd.GetToolTip("f_{mk}");
            UtilizationEq6_11Image.ToolTip = GetUtilizationTooltip(model.Eq6_11_BendingUtilization);
        }
        if (model.Eq_SigmaMzd.Sigma != 0) // If the uls design has sectional focres in weak axes. 
        {
            string SigmaMZd = model.Eq_SigmaMzd.GetEquationLatexStringWithResults(UnitService.StressConverter);
            SigmaMZdImage.Source = EquationImageFactory.GetEquationsAsImage(SigmaMZd);

            string ResistanceZ = model.Eq2_17_DesignResistanceFmzd.GetEquationLatexStringWithResults(UnitService.StressConverter);
            ResistanceZImage.Source = EquationImageFactory.GetEquationsAsImage(ResistanceZ);

            string U2 = model.Eq6_12_BendingUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
            UtilizationEq6_12Image.Source = EquationImageFactory.GetEquationsAsImage(U2);

            SigmaMZdImage.ToolTip = model.Eq_SigmaMzd.GetToolTipText("z");
            ResistanceZImage.ToolTip = model.Eq2_17_DesignResistanceFmzd.GetToolTip("f_{mk}");
            UtilizationEq6_12Image.ToolTip = GetUtilizationTooltip(model.Eq6_12_BendingUtilization);
        }
        KModTextBlock.SubscriptText = model.Eq_kMod.GetkModString();

        // k_m matters only when both axes carry stress. For example, σ_y = 5 and σ_z = 0 collapses
        // the line, and Collapsed also removes its layout space rather than leaving a blank gap.
        if (model.Eq_SigmaMzd.Sigma != 0 && model.Eq_SigmaMyd.Sigma != 0) // if it this a biaxial bending
        {
            KmTextBlock.SubscriptText = "k_{m} = " + model.km.ToString("N2");
        }
        else
        {
            KmTextBlock.Visibility = Visibility.Collapsed;
        }
    }

    /// <summary>
    /// Same sequence as the `Section6_1_6` constructor, but the utilization images take the two
    /// Eq6_38 equations instead of Eq6_11 and Eq6_12, and it adds a k_{m,α} line.
    /// </summary>
    public BendingEquationUC(Section6_4_2 model, BelveZa.Library.Models.LoadCombination loadCombination)
    {
        InitializeComponent();
        Title.Text = model.Description;
        LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination,
            UnitService.XAxesConverter, UnitService.BendingMomentConverter);

        if (model.Eq_SigmaMyd.Sigma != 0) // If the uls design has sectional focres in strong axes. 
        {
            string SigmaMYd = model.Eq_SigmaMyd.GetEquationLatexStringWithResults(UnitService.StressConverter);
            SigmaMYdImage.Source = EquationImageFactory.GetEquationsAsImage(SigmaMYd);

            string ResistanceY = model.Eq2_17_DesignResistanceFmyd.GetEquationLatexStringWithResults(UnitService.StressConverter);
            ResistanceYImage.Source = EquationImageFactory.GetEquationsAsImage(ResistanceY);

            string U1 = model.Eq6_38_BendingUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
            // The tapered-beam strong-axis utilization reuses the image element named for Eq6_11,
            // so the XAML layout is shared between both model types.
            UtilizationEq6_11Image.Source = EquationImageFactory.GetEquationsAsImage(U1);

            SigmaMYdImage.ToolTip = model.Eq_SigmaMyd.GetToolTipText("y");
            ResistanceYImage.ToolTip = model.Eq2_17_DesignResistanceFmyd.GetToolTip("f_{mk}");
            UtilizationEq6_11Image.ToolTip = GetUtilizationTooltip(model.Eq6_38_BendingUtilization);
        }
        if (model.Eq_SigmaMzd.Sigma != 0) // If the uls design has sectional focres in weak axes. 
        {
            string SigmaMZd = model.Eq_SigmaMzd.GetEquationLatexStringWithResults(UnitService.StressConverter);
            SigmaMZdImage.Source = EquationImageFactory.GetEquationsAsImage(SigmaMZd);

            string ResistanceZ = model.Eq2_17_DesignResistanceFmzd.GetEquationLatexStringWithResults(UnitService.StressConverter);
            ResistanceZImage.Source = EquationImageFactory.GetEquationsAsImage(ResistanceZ);

            // The weak-axis utilization comes from the weak-axis variant of Eq6_38 and goes into
            // the image element named for Eq6_12.
            string U2 = model.Eq6_38_BendingUtilizationWeakAxis.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
            UtilizationEq6_12Image.Source = EquationImageFactory.GetEquationsAsImage(U2);

            SigmaMZdImage.ToolTip = model.Eq_SigmaMzd.GetToolTipText("z");
            ResistanceZImage.ToolTip = model.Eq2_17_DesignResistanceFmzd.GetToolTip("f_{mk}");
            UtilizationEq6_12Image.ToolTip = GetUtilizationTooltip(model.Eq6_38_BendingUtilizationWeakAxis);
        }
        KModTextBlock.SubscriptText = model.Eq_kMod.GetkModString();

        if (model.Eq_SigmaMzd.Sigma != 0 && model.Eq_SigmaMyd.Sigma != 0) // if it this a biaxial bending
        {
            KmTextBlock.SubscriptText = "k_{m} = " + model.km.ToString("N2");
        }
        else
        {
            KmTextBlock.Visibility = Visibility.Collapsed;
        }

        // k_{m,α} depends only on strong-axis stress. It is shown whenever σ_{m,y,d} is nonzero,
        // whether or not weak-axis stress is present.
        if (model.Eq_SigmaMyd.Sigma != 0) // if it this a bending about strong axis is deciding.
        {
            Km_alphaTextBlock.SubscriptText = "k_{m, α} = " + model.km_alpha.ToString("N2");
        }
        else
        {
            Km_alphaTextBlock.Visibility = Visibility.Collapsed;
        }
    }




    /// <summary>
    /// Collects one display line per relevant variable and wraps them, together with the equation's
    /// Equation text, in a `SimpleToolTip`. Each axis with nonzero stress adds a σ line and an f
    /// line, in that order.
    /// </summary>
    private SimpleToolTip GetUtilizationTooltip(IEq_BendingUtilization eq_BendingUtilization)
    {
        List<string>? calcVars = new();
        if (eq_BendingUtilization.SigmaMyd != 0)
        {
            calcVars.Add("σ_{m,y,d} = " + UnitService.StressConverter.GetDisplayString(eq_BendingUtilization.SigmaMyd));
            calcVars.Add("f_{m,y,d} = " + UnitService.StressConverter.GetDisplayString(eq_BendingUtilization.fMyd));
        }

        if (eq_BendingUtilization.SigmaMzd != 0)
        {
            calcVars.Add("σ_{m,z,d} = " + UnitService.StressConverter.GetDisplayString(eq_BendingUtilization.SigmaMzd));
            calcVars.Add("f_{m,z,d} = " + UnitService.StressConverter.GetDisplayString(eq_BendingUtilization.fMzd));
        }

        // k_m is added when the other axis, the one this equation does not lead with, has nonzero
        // stress. For Eq6_11 and Eq6_38 that is the z axis; for Eq6_12 and the weak-axis-dominated
        // variant it is the y axis. Example: Eq6_11 with σ_y = 8 and σ_z = 2 yields four stress
        // and strength lines plus k_m.
        if (((eq_BendingUtilization.SigmaMyd != 0) && eq_BendingUtilization is Eq6_12_BendingUtilization) ||
            ((eq_BendingUtilization.SigmaMzd != 0) && eq_BendingUtilization is Eq6_11_BendingUtilization) ||
            ((eq_BendingUtilization.SigmaMzd != 0) && eq_BendingUtilization is Eq6_38_BendingUtilization) ||
            (eq_BendingUtilization.SigmaMyd != 0 && eq_BendingUtilization is Eq6_38_BendingUtilizationWeakAxisDominated))
        {
            calcVars.Add("k_{m} = " + eq_BendingUtilization.km.ToString("N2"));

        }
        // For Eq6_38 the k_{m,α} line is always appended, with no stress check, because this
        // pattern match alone decides it.
        if (eq_BendingUtilization is Eq6_38_BendingUtilization eq6_38)
            calcVars.Add("k_{m,α} = " + eq6_38.km_alpha.ToString("N2"));

        // The weak-axis-dominated variant appends k_{m,α} only when strong-axis stress exists,
        // which matches the constructor's rule for showing k_{m,α}.
        if (eq_BendingUtilization is Eq6_38_BendingUtilizationWeakAxisDominated eqBendingUtilizationWeakAxisDominated
            && eq_BendingUtilization.SigmaMyd != 0)
            calcVars.Add("k_{m,α} = " + eqBendingUtilizationWeakAxisDominated.km_alpha.ToString("N2"));

        // The collected lines are merged by CombineStrings before being handed to the tooltip. An
        // empty list is still passed when both stresses are zero.
        return new SimpleToolTip(eq_BendingUtilization.Equation, calcVars.CombineStrings());

    }
}
