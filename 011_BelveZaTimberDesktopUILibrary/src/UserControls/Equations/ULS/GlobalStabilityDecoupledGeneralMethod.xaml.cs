/*
 * Shows a decoupled general-method stability check as a read-only panel, all filled once in the
 * constructor. Each of the three stress components gets its stress and resistance images only when
 * its stress is nonzero. These are bending about y, bending about z and axial compression. Next,
 * utilization equations are picked from optional model members in a fixed order of precedence and
 * written into shared image slots. Up to three critical force and factor pairs are written, in
 * order, into the first free text block slots. Tooltips are assigned last for every stress and
 * resistance image.
 */
using BelveZa.Timber.DesktopUI.Library.UIAddon;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;
using BelveZa.Timber.Library.GlobalStability.GeneralMethod;
using BelveZa.Library.Models;
using System.Windows.Controls;
using System.Collections.Generic;
namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.ULS;

public partial class GlobalStabilityDecoupledGeneralMethod : UserControl {
    public GlobalStabilityDecoupledGeneralMethod(DecoupledGeneralMethod model, LoadCombination loadCombination) {
        InitializeComponent();

        // Title
        Title.Text = model.Description;

        // Location
        LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination,
            Services.UnitService.XAxesConverter, Services.UnitService.ForceConverter, Services.UnitService.BendingMomentConverter);

        // sigma_m,y,d
        {
            // When σ_{m,y,d} is exactly zero, neither the stress image nor the resistance image
            // gets a source. Their tooltips are still set at the end of the constructor.
            if(model.Eq_SigmaMyd.Sigma != 0) {
                var SigmaMydString = model.Eq_SigmaMyd.GetEquationLatexStringWithResults(Services.UnitService.StressConverter);
                SigmaMYdImage.Source = EvmeLia.Migradoc.Library.Factories.EquationImageFactory.GetEquationsAsImage(
                    SigmaMydString, 15);

                var Eq2_17_Fmyd_String = model.Eq2_17_DesignResistanceFmyd.GetEquationLatexStringWithResults(Services.UnitService.StressConverter);
                ResistanceYImage.Source = EvmeLia.Migradoc.Library.Factories.EquationImageFactory.GetEquationsAsImage(
                Eq2_17_Fmyd_String, 15);
            }                
        }

        // sigma_m,z,d
        {
            // This follows the same zero test as the y block, for bending about z.
            if(model.Eq_SigmaMzd.Sigma != 0) {
                var SigmaMzdString = model.Eq_SigmaMzd.GetEquationLatexStringWithResults(Services.UnitService.StressConverter);
                SigmaMZdImage.Source = EvmeLia.Migradoc.Library.Factories.EquationImageFactory.GetEquationsAsImage(
                    SigmaMzdString, 15);

                var Eq2_17_Fmzd_String = model.Eq2_17_DesignResistanceFmzd.GetEquationLatexStringWithResults(Services.UnitService.StressConverter);
                ResistanceZImage.Source = EvmeLia.Migradoc.Library.Factories.EquationImageFactory.GetEquationsAsImage(
                    Eq2_17_Fmzd_String, 15);
             }                
        }

        // sigma_c,0,d
        {
            // This follows the same zero test, for axial compression σ_{c,0,d}.
            if(model.Eq_SigmaC0d.Sigma != 0) {
                var SigmaC0dString = model.Eq_SigmaC0d.GetEquationLatexStringWithResults(Services.UnitService.StressConverter);
                SigmaC0dImage.Source = EvmeLia.Migradoc.Library.Factories.EquationImageFactory.GetEquationsAsImage(
                    SigmaC0dString, 15);

                var Eq2_17_Fc0dString = model.Eq2_17_DesignResistanceFc0d.GetEquationLatexStringWithResults(Services.UnitService.StressConverter);
                Resistance0Image.Source = EvmeLia.Migradoc.Library.Factories.EquationImageFactory.GetEquationsAsImage(
                    Eq2_17_Fc0dString, 15);
            }
        }

        // Utilizations
        if(model.EqNA61_LTBAndBucklingUtilization is not null) {
            // Eq61 is checked on its own, so it can be shown together with whichever equation the
            // chain below selects.
            var Eq61String = model.EqNA61_LTBAndBucklingUtilization.GetEquationLatexStringWithResults(Services.UnitService.UtilizationConverter);
            UtilizationImageEq61.Source = EvmeLia.Migradoc.Library.Factories.EquationImageFactory.GetEquationsAsImage(
                Eq61String, 15);
        }
        // When Eq60 is present, the 6.33, 6.24 and 6.23 branches are never reached, even if those
        // equations are also non-null.
        if(model.EqNA60_LTBAndBucklingUtilization is not null) {
            var Eq60String = model.EqNA60_LTBAndBucklingUtilization.GetEquationLatexStringWithResults(Services.UnitService.UtilizationConverter);
            // Eq60 goes into the _1 slot whenever bending about z is present.
            if(model.Eq_SigmaMzd.Sigma != 0) {
                UtilizationImageEq60_1.Source = EvmeLia.Migradoc.Library.Factories.EquationImageFactory.GetEquationsAsImage(
                    Eq60String, 15);
            }
            // Otherwise it goes into the _2 slot, but only if compression is present. For example,
            // σ_{m,z,d}=0 and σ_{c,0,d}≠0 selects _2, and both zero shows Eq60 nowhere.
            if(model.Eq_SigmaC0d.Sigma != 0 && model.Eq_SigmaMzd.Sigma == 0) {
                UtilizationImageEq60_2.Source = EvmeLia.Migradoc.Library.Factories.EquationImageFactory.GetEquationsAsImage(
                    Eq60String, 15);
            }
        }
        else if(model.Eq6_33_LTBUtilization is not null) {
            // This is reached only when Eq60 is null. It is the only branch that writes to the
            // 6.33 slot, and its tooltip lists σ_{m,y,d}, k_{crit} and f_{m,y,d}.
            var Eq6_33String = model.Eq6_33_LTBUtilization.GetEquationLatexStringWithResults(Services.UnitService.UtilizationConverter);
            UtilizationImageEq6_33.Source = EvmeLia.Migradoc.Library.Factories.EquationImageFactory.GetEquationsAsImage(
                Eq6_33String, 15);
            UtilizationImageEq6_33.ToolTip = new Tooltips.SimpleToolTip(
                model.Eq6_33_LTBUtilization.Equation,
                "σ_{m,y,d} = " + Services.UnitService.StressConverter.GetDisplayString(model.Eq6_33_LTBUtilization.sigma_md) +
                "\n" + @"k_{crit} = " + model.Eq6_33_LTBUtilization.kCrit.ToString("N3") +
                "\n" + @"f_{m,y,d} = " + Services.UnitService.StressConverter.GetDisplayString(model.Eq6_33_LTBUtilization.fmd));
        }
        else if(model.Eq6_24_CombinedBendingBucklingUtilization is not null) {
            var Eq6_24String = model.Eq6_24_CombinedBendingBucklingUtilization.GetEquationLatexStringWithResults(Services.UnitService.UtilizationConverter);
            // Equations 6.24 and 6.23 reuse the UtilizationImageEq60_2 slot. The else-if chain
            // ensures at most one of them writes to it, and only when Eq60 is null.
            UtilizationImageEq60_2.Source = EvmeLia.Migradoc.Library.Factories.EquationImageFactory.GetEquationsAsImage(
                Eq6_24String, 15);
            // Only these branches set a tooltip on the _2 slot. When Eq60 fills it, the slot has
            // no tooltip here.
            UtilizationImageEq60_2.ToolTip = new Tooltips.SimpleToolTip(
                model.Eq6_24_CombinedBendingBucklingUtilization.Equation,
                "σ_{c,0,d} = " + Services.UnitService.StressConverter.GetDisplayString(model.Eq6_24_CombinedBendingBucklingUtilization.SigmaC0d) +
                "\n" + @"k_{c,z} = " + model.Eq6_24_CombinedBendingBucklingUtilization.kcz.ToString("N3") +
                "\n" + @"f_{c,0,d} = " + Services.UnitService.StressConverter.GetDisplayString(model.Eq6_24_CombinedBendingBucklingUtilization.fc0d));
        }
        else if(model.Eq6_23_CombinedBendingBucklingUtilization is not null) {
            var Eq6_23String = model.Eq6_23_CombinedBendingBucklingUtilization.GetEquationLatexStringWithResults(Services.UnitService.UtilizationConverter);
            UtilizationImageEq60_2.Source = EvmeLia.Migradoc.Library.Factories.EquationImageFactory.GetEquationsAsImage(
                Eq6_23String, 15);
            UtilizationImageEq60_2.ToolTip = new Tooltips.SimpleToolTip(
                model.Eq6_23_CombinedBendingBucklingUtilization.Equation,
                "σ_{c,0,d} = " + Services.UnitService.StressConverter.GetDisplayString(model.Eq6_23_CombinedBendingBucklingUtilization.SigmaC0d) +
                "\n" + @"k_{c,y} = " + model.Eq6_23_CombinedBendingBucklingUtilization.kcy.ToString("N3") +
                "\n" + @"f_{c,0,d} = " + Services.UnitService.StressConverter.GetDisplayString(model.Eq6_23_CombinedBendingBucklingUtilization.fc0d));
        }

        // Critical force
        var criticalForceBlockList = new List<TextBlockWithSubscript> {
            CriticalForceBlock1TextBlock,
            CriticalForceBlock2TextBlock,
            CriticalForceBlock3TextBlock
        };
        // The force and factor lists are index-aligned, so slot i pairs a critical force with its
        // matching reduction factor.
        var criticalFactorBlockList = new List<TextBlockWithSubscript> {
            CriticalFactorBlock1TextBlock,
            CriticalFactorBlock2TextBlock,
            CriticalFactorBlock3TextBlock
        };
        // i is the next free slot. Each present factor claims it and advances i, so the shown
        // entries pack from the first block with no gaps. For example, if Chi_LTB is null but
        // Chi_y and Chi_z are set, slot 0 shows y, slot 1 shows z and slot 2 keeps its XAML
        // content. With three conditions and three slots, i never goes past 2 when indexing.
        var i = 0;
        // kMod
        KModTextBlock.SubscriptText = model.Eq_kMod.GetkModString();
        // kcrit
        if(model.Chi_LTB is not null) {
            criticalForceBlockList[i].SubscriptText = "M_{cr} = " + Services.UnitService.BendingMomentConverter.GetDisplayString(model.Mcr);
            // k_{crit} is taken from the lateral-torsional buckling object and shown with three
            // decimals ("N3").
            criticalFactorBlockList[i].SubscriptText = "k_{crit} = " + model.Chi_LTB.kCrit.ToString("N3");
            i++;
        }
        // kc,y or kcy
        if(model.Chi_y is not null) {
            criticalForceBlockList[i].SubscriptText = "N_{cr,y} = " + Services.UnitService.ForceConverter.GetDisplayString(model.Ncr_y);
            // The y buckling factor is the Chi value of Chi_y, shown with three decimals, next to
            // the critical force N_{cr,y}.
            criticalFactorBlockList[i].SubscriptText = "k_{cy} = " + model.Chi_y.Chi.ToString("N3");
            i++;
        }
        // kc,z or kcz
        if(model.Chi_z is not null) {
            criticalForceBlockList[i].SubscriptText = "N_{cr,z} = " + Services.UnitService.ForceConverter.GetDisplayString(model.Ncr_z);
            // This is the same pattern for z, using Ncr_z and Chi_z.Chi.
            criticalFactorBlockList[i].SubscriptText = "k_{cz} = " + model.Chi_z.Chi.ToString("N3");
            i++;
        }

        // Tooltip
        SigmaMYdImage.ToolTip = model.Eq_SigmaMyd.GetToolTipText("y");
        SigmaMZdImage.ToolTip = model.Eq_SigmaMzd.GetToolTipText("z");
        SigmaC0dImage.ToolTip = model.Eq_SigmaC0d.GetToolTipText();

        // Both bending resistance tooltips use the same f_{mk} label. Only the model equation
        // differs between y and z.
        ResistanceYImage.ToolTip = model.Eq2_17_DesignResistanceFmyd.GetToolTip(@"f_{mk}");
        ResistanceZImage.ToolTip = model.Eq2_17_DesignResistanceFmzd.GetToolTip(@"f_{mk}");
        // The compression resistance tooltip uses the f_{c,0,k} label, as in the plain compression
        // check.
        Resistance0Image.ToolTip = model.Eq2_17_DesignResistanceFc0d.GetToolTip(@"f_{c,0,k}");
    }
}
