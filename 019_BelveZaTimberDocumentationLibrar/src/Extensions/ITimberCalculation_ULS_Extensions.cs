/*
 * Writes the ultimate-limit-state design checks into a MigraDoc report, one `SetEquationToPdf`
 * overload per check model. Each overload asks its model for LaTeX strings with results filled in,
 * formatted through the shared unit converters. It wraps those strings in `EquationImage`s and
 * lays them out in rows of a three-column table: acting stress, design resistance, utilization.
 * Factor values such as k_mod, k_m or k_crit go into a text row or a second table. Every overload
 * then appends, in this order, to the document's last section: the model's description heading,
 * the sectional-force location line, and the table(s).
 */
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using BelveZa.Library.Models;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;
using BelveZa.Timber.Documentation.Library.Services;
using BelveZa.Timber.Documentation.Library.Settings;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_2_Tension;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_4_Compression;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_6_Bending;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_7_Shear;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_8_Torsion;
using BelveZa.Timber.Library.EN1995_1_1.Section6_2_3_CombinedBendingTension;
using BelveZa.Timber.Library.EN1995_1_1.Section6_2_4_CombinedBendingCompression;
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_2_Buckling;
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_3_LTB;
using BelveZa.Timber.Library.EN1995_1_1.Section6_4_2_SingleTaperedBeams;
using BelveZa.Timber.Library.StressCalculators;
using BelveZa.Timber.Documentation.Library.Services;
using BelveZa.Timber.Library.GlobalStability.Imperfections.CombinedBendingCompresison;
using EvmeLia.Migradoc.Library.Extensions;
using EvmeLia.Migradoc.Library.Models;
using EvmeLia.Migradoc.Standard.Library.Models;
using CustomParagraph = EvmeLia.Migradoc.Standard.Library.Models.CustomParagraph;
using EvmeLia.Migradoc.Standard.Library.Factories;
using EvmeLia.Migradoc.Standard.Library.Extensions;
using EvmeLia.Migradoc.Standard.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Documentation.Library.Services;
using BelveZa.Timber.Library.GlobalStability.GeneralMethod;

namespace BelveZa.Timber.Documentation.Library.Extensions;

/// <summary>
/// Holds only extension methods, so the calling code must already have a `Document` with at least
/// one section, because every method writes to `document.LastSection`. Each overload is picked by
/// the static type of the check model it is called on.
/// </summary>
internal static class ITimberCalculation_ULS_Extensions
{
    /// <summary>
    /// One converter service is shared by every overload, so stresses, forces, moments, positions
    /// and utilizations use the same units and formatting throughout a report.
    /// </summary>
    private static readonly UnitService _unitService = UnitService.GetInstance();
    /// <summary>
    /// Tension check: writes one table row with stress, resistance and utilization, then k_mod as a
    /// free paragraph under the table.
    /// </summary>
    internal static void SetEquationToPdf(this Section6_1_2 model, Document document, LoadCombination loadCombination)
    {
        // The utilization uses the utilization converter, while both stresses use the stress
        // converter, so acting and resisting values are shown in the same unit.
        var equationUtilization = model.Eq6_1_TensionUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
        var equationSigmaNEd = model.Eq_SigmaT0d.GetEquationLatexStringWithResults(_unitService.StressConverter);
        var equationFc0 = model.Eq2_17_DesignResistance.GetEquationLatexStringWithResults(_unitService.StressConverter);

        var equationImageSigma = new EquationImage(equationSigmaNEd);
        var equationImageFc0 = new EquationImage(equationFc0);
        var equationImageUtilization = new EquationImage(equationUtilization);

        // The widths add up to 17, the width every design-equation table in this class uses. The
        // four-column and six-column tables further down also add up to 17, so all tables line up.
        var tableWidths = new double[] { 5, 7, 5 };
        var table = TableFactory.SetupStandardDesignEquationTable(tableWidths);
        // The three images fill the columns left to right: acting stress, design resistance,
        // utilization.
        table.AddTableRowWithImages(equationImageSigma, equationImageFc0, equationImageUtilization);

        // KeepWithNext on the heading and on the location line keeps both on the same page as the
        // table that follows, so a check is not split from its title by a page break.
        document.LastSection.AddParagraph(model.Description, HeadingStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;
        // The location text is built from the load combination, with the x-axis converter for the
        // position and the force converter for the sectional force, because tension is driven by
        // an axial force.
        var sectionalForceLocation = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter)).Paragraph; ;
        sectionalForceLocation.Format.KeepWithNext = true;
        document.LastSection.Add(sectionalForceLocation);
        document.LastSection.Add(table);
        // Unlike the bending overloads, k_mod is added here as a separate paragraph after the
        // table, not as a table row.
        document.LastSection.Add(new CustomParagraph(model.Eq_kMod.GetkModString()).Paragraph);
    }

    /// <summary>
    /// Compression check parallel to the tension overload, with its own compressive stress and
    /// utilization equation in the same layout.
    /// </summary>
    internal static void SetEquationToPdf(this Section6_1_4 model, Document document, LoadCombination loadCombination)
    {
        var equationUtilization = model.Eq6_2_CompressionUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
        var equationSigmaNEd = model.Eq_SigmaC0d.GetEquationLatexStringWithResults(_unitService.StressConverter);
        var equationFc0 = model.Eq2_17_DesignResistance.GetEquationLatexStringWithResults(_unitService.StressConverter);

        var equationImageSigma = new EquationImage(equationSigmaNEd);
        var equationImageFc0 = new EquationImage(equationFc0);
        var equationImageUtilization = new EquationImage(equationUtilization);

        var tableWidths = new double[] { 5, 7, 5 };
        var table = TableFactory.SetupStandardDesignEquationTable(tableWidths);
        table.AddTableRowWithImages(equationImageSigma, equationImageFc0, equationImageUtilization);

        document.LastSection.AddParagraph(model.Description, HeadingStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;
        var sectionalForceLocation = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter)).Paragraph;
        sectionalForceLocation.Format.KeepWithNext = true;
        document.LastSection.Add(sectionalForceLocation);
        document.LastSection.Add(table);
        document.LastSection.Add(new CustomParagraph(model.Eq_kMod.GetkModString()).Paragraph);
    }
    /// <summary>
    /// Bending check about both axes: a row is written for each axis with non-zero bending stress,
    /// then a factor row.
    /// </summary>
    internal static void SetEquationToPdf(this Section6_1_6 model, Document document, LoadCombination loadCombination)
    {
        var tableWidths = new double[] { 5, 7, 5 };
        var table = TableFactory.SetupStandardDesignEquationTable(tableWidths);
        // A zero stress about the strong axis means no bending about that axis, so its row is left
        // out entirely. If both stresses are zero the table holds only the factor row.
        if (model.Eq_SigmaMyd.Sigma != 0)
        {
            var equationSigmaMdy = model.Eq_SigmaMyd.GetEquationLatexStringWithResults(_unitService.StressConverter);
            var equationMdy = model.Eq2_17_DesignResistanceFmyd.GetEquationLatexStringWithResults(_unitService.StressConverter);
            var equationUtilizationMdy = model.Eq6_11_BendingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);

            var equationImageSigmaMdy = new EquationImage(equationSigmaMdy);
            var equationImageMdy = new EquationImage(equationMdy);
            var equationImageUtilizationMdy = new EquationImage(equationUtilizationMdy);
            table.AddTableRowWithImages(equationImageSigmaMdy, equationImageMdy, equationImageUtilizationMdy);
        }

        // Weak-axis row, added under the same non-zero rule as the strong-axis row, and always
        // placed after it.
        if (model.Eq_SigmaMzd.Sigma != 0)
        {
            var equationSigmaMdz = model.Eq_SigmaMzd.GetEquationLatexStringWithResults(_unitService.StressConverter);
            var equationMdz = model.Eq2_17_DesignResistanceFmzd.GetEquationLatexStringWithResults(_unitService.StressConverter);
            var equationUtilizationMdz = model.Eq6_12_BendingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);

            var equationImageSigmaMdz = new EquationImage(equationSigmaMdz);
            var equationImageMdz = new EquationImage(equationMdz);
            var equationImageUtilizationMdz = new EquationImage(equationUtilizationMdz);
            table.AddTableRowWithImages(equationImageSigmaMdz, equationImageMdz, equationImageUtilizationMdz);
        }

        // k_mod always goes into the first cell of the factor row.
        var kmodParagraph = (new CustomParagraph(model.Eq_kMod.GetkModString()).Paragraph);
        // k_m stays null unless both axes are bent; a null paragraph is passed on and leaves the
        // second cell of the factor row empty.
        Paragraph? kmParagraph = null;
        if (model.Eq_SigmaMzd.Sigma != 0 && model.Eq_SigmaMyd.Sigma != 0)
        {
            // The doubled braces in the interpolated string produce single braces in the output.
            // For km = 0.7 the text is "k_{m} = 0.70"; "N2" rounds to two decimals using the
            // current culture's number format.
            kmParagraph = (new CustomParagraph($"k_{{m}} = {model.km.ToString("N2")}").Paragraph);
        }
        // The factor row is added after the stress rows, so it always closes the table.
        table.AddTableRowWithTextLeftLeft(kmodParagraph, kmParagraph);

        document.LastSection.AddParagraph(model.Description, HeadingStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;
        // Bending uses the moment converter rather than the force converter for the sectional
        // force shown.
        var sectionalForceLocation = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.BendingMomentConverter)).Paragraph; ;
        sectionalForceLocation.Format.KeepWithNext = true;
        document.LastSection.Add(sectionalForceLocation);
        document.LastSection.Add(table);
    }

    /// <summary>
    /// Single tapered beam check. It uses the same two-axis row layout as plain bending but with
    /// its own utilization equations for each axis.
    /// </summary>
    internal static void SetEquationToPdf(this Section6_4_2 model, Document document, LoadCombination loadCombination)
    {
        var tableWidths = new double[] { 5, 7, 5 };
        var table = TableFactory.SetupStandardDesignEquationTable(tableWidths);
        if (model.Eq_SigmaMyd.Sigma != 0)
        {
            var equationSigmaMdy = model.Eq_SigmaMyd.GetEquationLatexStringWithResults(_unitService.StressConverter);
            var equationMdy = model.Eq2_17_DesignResistanceFmyd.GetEquationLatexStringWithResults(_unitService.StressConverter);
            var equationUtilizationMdy = model.Eq6_38_BendingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);

            var equationImageSigmaMdy = new EquationImage(equationSigmaMdy);
            var equationImageMdy = new EquationImage(equationMdy);
            var equationImageUtilizationMdy = new EquationImage(equationUtilizationMdy);
            table.AddTableRowWithImages(equationImageSigmaMdy, equationImageMdy, equationImageUtilizationMdy);
        }

        if (model.Eq_SigmaMzd.Sigma != 0)
        {
            var equationSigmaMdz = model.Eq_SigmaMzd.GetEquationLatexStringWithResults(_unitService.StressConverter);
            var equationMdz = model.Eq2_17_DesignResistanceFmzd.GetEquationLatexStringWithResults(_unitService.StressConverter);
            // The weak-axis utilization comes from a separate equation object, not the strong-axis
            // one.
            var equationUtilizationMdz = model.Eq6_38_BendingUtilizationWeakAxis.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);

            var equationImageSigmaMdz = new EquationImage(equationSigmaMdz);
            var equationImageMdz = new EquationImage(equationMdz);
            var equationImageUtilizationMdz = new EquationImage(equationUtilizationMdz);
            table.AddTableRowWithImages(equationImageSigmaMdz, equationImageMdz, equationImageUtilizationMdz);
        }

        var kmodParagraph = (new CustomParagraph(model.Eq_kMod.GetkModString()).Paragraph);
        Paragraph? kmParagraph = null;
        if (model.Eq_SigmaMzd.Sigma != 0 && model.Eq_SigmaMyd.Sigma != 0)
        {
            kmParagraph = (new CustomParagraph($"k_{{m}} = {model.km.ToString("N2")}").Paragraph);
        }
        // Same condition as the km paragraph above. kmalphaParagraph is shown in a row of its own.
        if (model.Eq_SigmaMzd.Sigma != 0 && model.Eq_SigmaMyd.Sigma != 0)
        {
            // k_m,α is read from its own equation object and rounded to two decimals, like k_m.
            var kmalphaParagraph = (new CustomParagraph($"k_{{m,α}} = {model.Eq_km_alpha.km_alpha.ToString("N2")}").Paragraph);
            
            // An extra row is added with k_m,alpha in its first cell. kmParagraph is passed to the
            // row below.
            var secondKmodRow = table.AddRow();
            // Only the first cell is filled, so the other two columns of this row stay blank.
            secondKmodRow.Cells[0].Add(kmalphaParagraph);
        }
        // The k_mod row comes after the k_m,α row. When both axes are bent, the order below the
        // stress rows is: k_m,α row, then k_mod with k_m.
        table.AddTableRowWithTextLeftLeft(kmodParagraph, kmParagraph);

        document.LastSection.AddParagraph(model.Description, HeadingStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;
        var sectionalForceLocation = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.BendingMomentConverter)).Paragraph; ;
        sectionalForceLocation.Format.KeepWithNext = true;
        document.LastSection.Add(sectionalForceLocation);
        document.LastSection.Add(table);
    }

    /// <summary>
    /// Shear check for a single direction. It takes the base type, so any derived shear model is
    /// written with this same layout.
    /// </summary>
    internal static void SetEquationToPdf(this Section6_1_7Base model, Document document, LoadCombination loadCombination)
    {
        var equationUtilization = model.Eq6_13_ShearUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
        var equationTauD = model.Eq_TauD.GetEquationLatexStringWithResults(_unitService.StressConverter);
        var equationTaurk = model.Eq2_17_DesignResistance.GetEquationLatexStringWithResults(_unitService.StressConverter);


        var equationImageTaud = new EquationImage(equationTauD);
        var equationImageTaurk = new EquationImage(equationTaurk);
        var equationImageUtilization = new EquationImage(equationUtilization);

        var tableWidths = new double[] { 5, 7, 5 };
        var table = TableFactory.SetupStandardDesignEquationTable(tableWidths);
        table.AddTableRowWithImages(equationImageTaud, equationImageTaurk, equationImageUtilization);

        // k_mod and k_cr are always both shown, so no null check is needed for this row.
        Paragraph? kmodParagraph = new CustomParagraph(model.Eq_kMod.GetkModString()).Paragraph;
        // k_cr is formatted with lowercase "n2", which gives the same two-decimal number format as
        // "N2".
        Paragraph? kcrParagraph = new CustomParagraph($"k_{{cr}} = {model.kcr.ToString("n2")}").Paragraph;

        // This uses the plain left-aligned row helper, unlike the bending overloads, which use the
        // left-left variant.
        table.AddTableRowWithTextLeft(kmodParagraph, kcrParagraph);

        document.LastSection.AddParagraph(model.Description, HeadingStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;
        var sectionalForceLocation = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter)).Paragraph; ;
        sectionalForceLocation.Format.KeepWithNext = true;
        document.LastSection.Add(sectionalForceLocation);
        document.LastSection.Add(table);
    }
    /// <summary>
    /// Combined shear check: shear stresses from the y-axis and z-axis sub-checks share one
    /// resistance and one combined utilization.
    /// </summary>
    internal static void SetEquationToPdf(this CombinedShear model, Document document, LoadCombination loadCombination)
    {
        var equationUtilization = model.Eq_CombinedShearUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
        var equationTauD = model.Section6_1_7YAxis.Eq_TauD.GetEquationLatexStringWithResults(_unitService.StressConverter);
        var equationTauD2 = model.Section6_1_7ZAxis.Eq_TauD.GetEquationLatexStringWithResults(_unitService.StressConverter);
        // The design shear strength is taken only from the y-axis sub-check; the z-axis row shows
        // no resistance of its own.
        var equationTaurk = model.Section6_1_7YAxis.Eq2_17_DesignResistance.GetEquationLatexStringWithResults(_unitService.StressConverter);


        var equationImageTaud = new EquationImage(equationTauD);
        var equationImageTaud2 = new EquationImage(equationTauD2);
        var equationImageTaurk = new EquationImage(equationTaurk);
        var equationImageUtilization = new EquationImage(equationUtilization);

        var tableWidths = new double[] { 5, 7, 5 };
        var table = TableFactory.SetupStandardDesignEquationTable(tableWidths);
        // The first row shows the y-axis shear stress with the resistance and the combined
        // utilization.
        table.AddTableRowWithImages(equationImageTaud, equationImageTaurk, equationImageUtilization);
        // The z-axis shear stress gets a row with only its first cell filled. The returned row is
        // kept so further content can go into its other cells.
        var firstCell = table.AddTableRowWithImages(equationImageTaud2);


        var kmodParagraph = (new CustomParagraph(model.Eq_kMod.GetkModString()).Paragraph);

        // k_mod is placed in the middle cell of the z-axis row, beside the second shear stress,
        // rather than in a row of its own.
        firstCell.Cells[1].Add(kmodParagraph);

        // The cell is set to left alignment and vertical centering so the text sits level with the
        // equation image beside it.
        firstCell.Cells[1].Format.Alignment = ParagraphAlignment.Left;
        firstCell.Cells[1].VerticalAlignment = VerticalAlignment.Center;

        document.LastSection.AddParagraph(model.Description, HeadingStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;
        var sectionalForceLocation = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter)).Paragraph; ;
        sectionalForceLocation.Format.KeepWithNext = true;
        document.LastSection.Add(sectionalForceLocation);
        document.LastSection.Add(table);
    }

    /// <summary>
    /// Torsion check: the torsional shear stress, resistance and utilization go in one row, then a
    /// row of factors.
    /// </summary>
    internal static void SetEquationToPdf(this Section6_1_8 model, Document document, LoadCombination loadCombination)
    {
        var equationUtilization = model.Eq6_14_TorsionUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
        var equationTauD = model.Eq_Tau_tor_d.GetEquationLatexStringWithResults(_unitService.StressConverter);
        var equationTaurk = model.Eq2_17_DesignResistance.GetEquationLatexStringWithResults(_unitService.StressConverter);
        

        var equationImageTaud = new EquationImage(equationTauD);
        var equationImageTaurk = new EquationImage(equationTaurk);
        var equationImageUtilization = new EquationImage(equationUtilization);

        var tableWidths = new double[] { 5, 7, 5 };
        var table = TableFactory.SetupStandardDesignEquationTable(tableWidths);
        table.AddTableRowWithImages(equationImageTaud, equationImageTaurk, equationImageUtilization);

        Paragraph? kmodParagraph = new CustomParagraph(model.Eq_kMod.GetkModString()).Paragraph;
        // k_shape comes from the shape-factor equation and is always shown.
        Paragraph? kshapeParagraph = new CustomParagraph($"k_{{Shape}} = {model.Eq6_15_KShape.kShape.ToString("n2")}").Paragraph;
        Paragraph? k2Paragraph = null;
        // k2 is only available on the rectangular-section torsion equation. For any other section
        // type the third cell stays empty.
        if (model.Eq_Tau_tor_d is Eq_Tau_torD_RectangularTimberSection eq)
        {
            k2Paragraph = new CustomParagraph($"k_{{2}} = {eq.k2.ToString("N2")}").Paragraph;
        }
        table.AddTableRowWithTextLeft(kmodParagraph, kshapeParagraph, k2Paragraph);

        document.LastSection.AddParagraph(model.Description, HeadingStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;
        // The location line for torsion uses the moment converter, since torsion is reported as a
        // moment.
        var sectionalForceLocation = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.BendingMomentConverter)).Paragraph; ;
        sectionalForceLocation.Format.KeepWithNext = true;
        document.LastSection.Add(sectionalForceLocation);
        document.LastSection.Add(table);
    }
    /// <summary>
    /// Combined torsion and shear check, written as a main table and a separate factor table.
    /// </summary>
    internal static void SetEquationToPdf(this CombinedTorsionShear model, Document document, LoadCombination loadCombination)
    {
        var equationTauDY = model.Eq_TauYD.GetEquationLatexStringWithResults(_unitService.StressConverter);
        var equationTauDZ = model.Eq_TauZD.GetEquationLatexStringWithResults(_unitService.StressConverter);
        var equationTaur = model.Eq_Tau_tor_d.GetEquationLatexStringWithResults(_unitService.StressConverter);
        var equationTaurk = model.Eq2_17_DesignResistance.GetEquationLatexStringWithResults(_unitService.StressConverter);
        var equationUtilization = model.Eq_CombinedTorsionShearUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);


        var equationImageTaudy = new EquationImage(equationTauDY);
        var equationImageTaudz = new EquationImage(equationTauDZ);
        var equationImageTaur = new EquationImage(equationTaur);
        var equationImageTaurk = new EquationImage(equationTaurk);
        var equationImageUtilization = new EquationImage(equationUtilization);

        var tableWidths = new double[] { 5, 7, 5 };
        var table = TableFactory.SetupStandardDesignEquationTable(tableWidths);
        // Shear stresses are shown only for directions with a non-zero stress. With both non-zero
        // they share one row; with one non-zero it stands alone. With both zero no shear row is
        // added and the table starts with the torsion row.
        if (model.Eq_TauYD.tau_d != 0 && model.Eq_TauZD.tau_d != 0)
        {
            table.AddTableRowWithImages(equationImageTaudy, equationImageTaudz);
        }
        else if (model.Eq_TauYD.tau_d != 0 && model.Eq_TauZD.tau_d == 0)
        {
            table.AddTableRowWithImages(equationImageTaudy);
        }
        else if (model.Eq_TauYD.tau_d == 0 && model.Eq_TauZD.tau_d != 0)
        {
            table.AddTableRowWithImages(equationImageTaudz);
        }

        // The torsion row always follows any shear row and is the only row carrying the resistance
        // and the combined utilization.
        table.AddTableRowWithImages(equationImageTaur, equationImageTaurk, equationImageUtilization);

        Paragraph? kmodParagraph = (new CustomParagraph(model.Eq_kMod.GetkModString()).Paragraph);
        Paragraph? kshapeParagraph = new CustomParagraph($"k_{{Shape}} = {model.Eq6_15_KShape.kShape.ToString("n2")}").Paragraph;
        // k2 follows the same rule as in the pure torsion check: only a rectangular-section
        // torsion equation supplies it.
        Paragraph? k2Paragraph = null;
        if (model.Eq_Tau_tor_d is Eq_Tau_torD_RectangularTimberSection eq)
        {
            k2Paragraph = new CustomParagraph($"k_{{2}} = {eq.k2.ToString("N2")}").Paragraph;
        }

        Paragraph? kcrParagraph = new CustomParagraph($"k_{{cr}} = {model.kcr.ToString("n2")}").Paragraph;

        // Four factors need four columns, so a second table is used with widths 5, 4, 4 and 4,
        // still adding up to 17.
        var thirdTable = TableFactory.SetupStandardDesignEquationTable([5, 4, 4, 4]);
        thirdTable.AddTableRowWithTextLeft(kmodParagraph, kshapeParagraph, k2Paragraph, kcrParagraph);

        document.LastSection.AddParagraph(model.Description, HeadingStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;
        // Both the force and the moment converters are passed, since this check involves a shear
        // force and a torsional moment.
        var sectionalForceLocation = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter, _unitService.BendingMomentConverter)).Paragraph; ;
        sectionalForceLocation.Format.KeepWithNext = true;
        document.LastSection.Add(sectionalForceLocation);
        document.LastSection.Add(table);
        // The factor table is appended after the main table, so it sits directly beneath it in the
        // report.
        document.LastSection.Add(thirdTable);
    }
    /// <summary>
    /// Combined bending and tension check: bending rows under the two-axis rule, then a tension
    /// row, then the factor row.
    /// </summary>
    internal static void SetEquationToPdf(this Section6_2_3 model, Document document, LoadCombination loadCombination)
    {
        var tableWidths = new double[] { 5, 7, 5 };
        var table = TableFactory.SetupStandardDesignEquationTable(tableWidths);
        if (model.Eq_SigmaMyd.Sigma != 0)
        {
            var equationSigmaMdy = model.Eq_SigmaMyd.GetEquationLatexStringWithResults(_unitService.StressConverter);
            var equationMdy = model.Eq2_17_DesignResistanceFmyd.GetEquationLatexStringWithResults(_unitService.StressConverter);
            // Each axis has its own combined utilization equation, shown in that axis's bending
            // row.
            var equationUtilizationMdy = model.Eq6_17_CombinedBendingTensionUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);

            var equationImageSigmaMdy = new EquationImage(equationSigmaMdy);
            var equationImageMdy = new EquationImage(equationMdy);
            var equationImageUtilizationMdy = new EquationImage(equationUtilizationMdy);
            table.AddTableRowWithImages(equationImageSigmaMdy, equationImageMdy, equationImageUtilizationMdy);
        }

        if (model.Eq_SigmaMzd.Sigma != 0)
        {
            var equationSigmaMdz = model.Eq_SigmaMzd.GetEquationLatexStringWithResults(_unitService.StressConverter);
            var equationMdz = model.Eq2_17_DesignResistanceFmzd.GetEquationLatexStringWithResults(_unitService.StressConverter);
            var equationUtilizationMdz = model.Eq6_18_CombinedBendingTensionUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);

            var equationImageSigmaMdz = new EquationImage(equationSigmaMdz);
            var equationImageMdz = new EquationImage(equationMdz);
            var equationImageUtilizationMdz = new EquationImage(equationUtilizationMdz);
            table.AddTableRowWithImages(equationImageSigmaMdz, equationImageMdz, equationImageUtilizationMdz);
        }

        var equationSigmaTd0 = model.Eq_SigmaT0d.GetEquationLatexStringWithResults(_unitService.StressConverter);
        var equationFt0d = model.Eq2_17_DesignResistanceFt0d.GetEquationLatexStringWithResults(_unitService.StressConverter);

        var equationImageSigmaT0d = new EquationImage(equationSigmaTd0);
        var equationImageFt0d = new EquationImage(equationFt0d);
        // The tension row has only two images, so its utilization column is left empty; the
        // tension share is already inside the bending-row utilizations.
        table.AddTableRowWithImages(equationImageSigmaT0d, equationImageFt0d);


        // k_m appears only when both axes are bent, as in the plain bending check.
        var kmodParagraph = (new CustomParagraph(model.Eq_kMod.GetkModString()).Paragraph);
        Paragraph? kmParagraph = null;
        if (model.Eq_SigmaMzd.Sigma != 0 && model.Eq_SigmaMyd.Sigma != 0)
        {
            kmParagraph = (new CustomParagraph($"k_{{m}} = {model.km.ToString("N2")}").Paragraph);
        }
        table.AddTableRowWithTextLeftLeft(kmodParagraph, kmParagraph);

        document.LastSection.AddParagraph(model.Description, HeadingStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;
        var sectionalForceLocation = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter, _unitService.BendingMomentConverter)).Paragraph; ;
        sectionalForceLocation.Format.KeepWithNext = true;
        document.LastSection.Add(sectionalForceLocation);
        document.LastSection.Add(table);
    }
    /// <summary>
    /// Combined bending and compression check, laid out like the bending-and-tension overload but
    /// with compressive stress and its own utilization equations.
    /// </summary>
    internal static void SetEquationToPdf(this Section6_2_4 model, Document document, LoadCombination loadCombination)
    {
        var tableWidths = new double[] { 5, 7, 5 };
        var table = TableFactory.SetupStandardDesignEquationTable(tableWidths);
        if (model.Eq_SigmaMyd.Sigma != 0)
        {
            var equationSigmaMdy = model.Eq_SigmaMyd.GetEquationLatexStringWithResults(_unitService.StressConverter);
            var equationMdy = model.Eq2_17_DesignResistanceFmyd.GetEquationLatexStringWithResults(_unitService.StressConverter);
            var equationUtilizationMdy = model.Eq6_19_CombinedBendingCompressionUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);

            var equationImageSigmaMdy = new EquationImage(equationSigmaMdy);
            var equationImageMdy = new EquationImage(equationMdy);
            var equationImageUtilizationMdy = new EquationImage(equationUtilizationMdy);
            table.AddTableRowWithImages(equationImageSigmaMdy, equationImageMdy, equationImageUtilizationMdy);
        }

        if (model.Eq_SigmaMzd.Sigma != 0)
        {
            var equationSigmaMdz = model.Eq_SigmaMzd.GetEquationLatexStringWithResults(_unitService.StressConverter);
            var equationMdz = model.Eq2_17_DesignResistanceFmzd.GetEquationLatexStringWithResults(_unitService.StressConverter);
            var equationUtilizationMdz = model.Eq6_20_CombinedBendingCompressionUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);

            var equationImageSigmaMdz = new EquationImage(equationSigmaMdz);
            var equationImageMdz = new EquationImage(equationMdz);
            var equationImageUtilizationMdz = new EquationImage(equationUtilizationMdz);
            table.AddTableRowWithImages(equationImageSigmaMdz, equationImageMdz, equationImageUtilizationMdz);
        }

        var equationSigmaCd0 = model.Eq_SigmaC0d.GetEquationLatexStringWithResults(_unitService.StressConverter);
        var equationFc0d = model.Eq2_17_DesignResistanceFc0d.GetEquationLatexStringWithResults(_unitService.StressConverter);

        // The image variable names say tension, but they hold the compressive stress and the
        // compressive resistance.
        var equationImageSigmaT0d = new EquationImage(equationSigmaCd0);
        var equationImageFt0d = new EquationImage(equationFc0d);
        table.AddTableRowWithImages(equationImageSigmaT0d, equationImageFt0d);


        var kmodParagraph = (new CustomParagraph(model.Eq_kMod.GetkModString()).Paragraph);
        Paragraph? kmParagraph = null;
        if (model.Eq_SigmaMzd.Sigma != 0 && model.Eq_SigmaMyd.Sigma != 0)
        {
            kmParagraph = (new CustomParagraph($"k_{{m}} = {model.km.ToString("N2")}").Paragraph);
        }
        table.AddTableRowWithTextLeftLeft(kmodParagraph, kmParagraph);

        document.LastSection.AddParagraph(model.Description, HeadingStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;
        var sectionalForceLocation = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter, _unitService.BendingMomentConverter)).Paragraph; ;
        sectionalForceLocation.Format.KeepWithNext = true;
        document.LastSection.Add(sectionalForceLocation);
        document.LastSection.Add(table);
    }

    /// <summary>
    /// Column buckling check. One utilization goes with the compression row; the other is attached
    /// to the first bending row that is actually shown.
    /// </summary>
    internal static void SetEquationToPdf(this Section6_3_2 model, Document document, LoadCombination loadCombination)
    {
        var tableWidths = new double[] { 5, 7, 5 };
        var table = TableFactory.SetupStandardDesignEquationTable(tableWidths);
        var equationSigmaCd0 = model.Eq_SigmaC0d.GetEquationLatexStringWithResults(_unitService.StressConverter);
        var equationFc0d = model.Eq2_17_DesignResistanceFc0d.GetEquationLatexStringWithResults(_unitService.StressConverter);
        var equationUtilization6_23 = model.Eq6_23_CombinedBendingBucklingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
        var equationUtilization = model.Eq6_24_CombinedBendingBucklingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);

        // The second buckling utilization is created once and passed from row to row until one row
        // takes it.
        var eqImageUtilization = new EquationImage(equationUtilization);

        var equationImageSigmaT0d = new EquationImage(equationSigmaCd0);
        var equationImageFt0d = new EquationImage(equationFc0d);
        var equationUtilizationImage1 = new EquationImage(equationUtilization6_23);
        // The compression row always comes first and carries the first buckling utilization.
        table.AddTableRowWithImages(equationImageSigmaT0d, equationImageFt0d, equationUtilizationImage1);

        if (model.Eq_SigmaMyd.Sigma != 0)
        {
            var equationSigmaMdy = model.Eq_SigmaMyd.GetEquationLatexStringWithResults(_unitService.StressConverter);
            var equationMdy = model.Eq2_17_DesignResistanceFmyd.GetEquationLatexStringWithResults(_unitService.StressConverter);
            var equationImageSigmaMdy = new EquationImage(equationSigmaMdy);
            var equationImageMdy = new EquationImage(equationMdy);
            // The strong-axis row, when present, takes the second utilization. Setting the
            // variable to null afterwards keeps it from appearing twice.
            table.AddTableRowWithImages(equationImageSigmaMdy, equationImageMdy, eqImageUtilization);
            eqImageUtilization = null;
        }
        if (model.Eq_SigmaMzd.Sigma != 0)
        {
            var equationSigmaMdz = model.Eq_SigmaMzd.GetEquationLatexStringWithResults(_unitService.StressConverter);
            var equationMdz = model.Eq2_17_DesignResistanceFmzd.GetEquationLatexStringWithResults(_unitService.StressConverter);
            var equationImageSigmaMdz = new EquationImage(equationSigmaMdz);
            var equationImageMdz = new EquationImage(equationMdz);
            // If the strong-axis row was skipped, the second utilization still holds its image and
            // lands here. For example, with M_y,d = 0 and M_z,d ≠ 0 the weak-axis row shows it; if
            // both rows are added, this row gets null in its last cell.
            table.AddTableRowWithImages(equationImageSigmaMdz, equationImageMdz, eqImageUtilization);
        }
        // With no bending at all there is no row to carry the second utilization, so it gets a row
        // of its own with the first two cells empty.
        if (model.Eq_SigmaMyd.Sigma == 0 && model.Eq_SigmaMzd.Sigma == 0)
        {
            table.AddTableRowWithImages(null, null, eqImageUtilization);
        }


        var kmodParagraph = (new CustomParagraph(model.Eq_kMod.GetkModString()).Paragraph);
        // The effective lengths about each axis come as ready-made text, with positions formatted
        // by the x-axis converter.
        var lefYParagraph = (new CustomParagraph(model.GetLefYText(_unitService.XAxesConverter)).Paragraph);
        var lefZParagraph = (new CustomParagraph(model.GetLefZText(_unitService.XAxesConverter)).Paragraph);


        // The k_c factors supply their own display text instead of being formatted here.
        var kcyParagraph = (new CustomParagraph(model.Eq6_25_Kcy.GetKcyText()).Paragraph);
        var kczParagraph = (new CustomParagraph(model.Eq6_26_Kcz.GetKczText()).Paragraph);
        Paragraph? kmParagraph = null;
        if (model.Eq_SigmaMzd.Sigma != 0 && model.Eq_SigmaMyd.Sigma != 0)
        {
            kmParagraph = (new CustomParagraph($"k_{{m}} = {model.km.ToString("N2")}").Paragraph);
        }
        // Six factor columns with widths 5 + 2.4 + 2.4 + 2.2 + 2.2 + 2.8 = 17, matching the main
        // table. The last column holds k_m, which may be null.
        var eqTableWidths2 = new double[] { 5, 2.4, 2.4, 2.2, 2.2, 2.8 };
        var table2 = TableFactory.SetupStandardDesignEquationTable(eqTableWidths2);
        table2.AddTableRowWithTextLeft(kmodParagraph, lefYParagraph, lefZParagraph, kcyParagraph, kczParagraph, kmParagraph);


        document.LastSection.AddParagraph(model.Description, HeadingStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;
        var sectionalForceLocation = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter, _unitService.BendingMomentConverter)).Paragraph; ;
        sectionalForceLocation.Format.KeepWithNext = true;
        document.LastSection.Add(sectionalForceLocation);
        document.LastSection.Add(table);
        document.LastSection.Add(table2);
    }

    /// <summary>
    /// Lateral-torsional buckling check: a bending row with utilization, a row with the critical
    /// stress and the relative slenderness, then a factor row.
    /// </summary>
    internal static void SetEquationToPdf(this Section6_3_3 model, Document document, LoadCombination loadCombination)
    {
        // The variable name mentions axial stress, but it holds the strong-axis bending stress,
        // which is what this check compares with the bending resistance.
        var equationSigmaNd0 = model.Eq_SigmaMyd.GetEquationLatexStringWithResults(_unitService.StressConverter);
        var equationFc0 = model.Eq2_17_DesignResistance.GetEquationLatexStringWithResults(_unitService.StressConverter);
        var equationUtilization1 = model.Eq6_33_LTBUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
        var equationSigma = model.Eq6_31_Sigma_M_Crit.GetEquationLatexStringWithResults(_unitService.StressConverter);
        // The relative slenderness is dimensionless, so it gets its own converter for a plain
        // number with the decimal and significant-figure limits shown, instead of one of the
        // shared service's converters.
        var equationKCrit= model.Eq6_30_Lambda_Rel_M.GetEquationLatexStringWithResults(new UnitConverter<Number>() { SelectedUnit = new UnitSettings<Number>() { DefaultUnit = Number.Decimals, MaximumNumbersOfDecimals = 3, MinimumSignificantFigures = 4} });


        var tableWidths = new double[] { 5, 7, 5 };
        var table = TableFactory.SetupStandardDesignEquationTable(tableWidths);
        table.AddTableRowWithImages(new EquationImage(equationSigmaNd0), new EquationImage(equationFc0), new EquationImage(equationUtilization1));
        // The second row has only two images, leaving the utilization column empty.
        table.AddTableRowWithImages(new EquationImage(equationSigma), new EquationImage(equationKCrit));

        var kmodParagraph = (new CustomParagraph(model.Eq_kMod.GetkModString()).Paragraph);
        // The critical moment is formatted with the shared moment converter so it matches the
        // units of the location line.
        var mcrParagraph = (new CustomParagraph($"M_{{y,crit}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Mcr)}").Paragraph);
        // k_crit is shown to three decimals ("N3"), one more than the k_mod-style factors
        // elsewhere.
        var kcritParagraph = (new CustomParagraph($"k_{{crit}} = {model.Eq6_34_Kcrit.kCrit.ToString("N3")}").Paragraph);

        table.AddTableRowWithTextLeft(kmodParagraph, mcrParagraph, kcritParagraph);

        document.LastSection.AddParagraph(model.Description, HeadingStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;
        var sectionalForceLocation = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.BendingMomentConverter)).Paragraph; ;
        sectionalForceLocation.Format.KeepWithNext = true;
        document.LastSection.Add(sectionalForceLocation);
        document.LastSection.Add(table);
    }
    /// <summary>
    /// Combined lateral-torsional and column buckling check: the compression row carries the single
    /// utilization and the bending row sits under it without one.
    /// </summary>
    internal static void SetEquationToPdf(this Section6_3_3_CombinedLTBAndBuckling model, Document document, LoadCombination loadCombination)
    {
        var equationSigmaCd0 = model.Eq_SigmaC0d.GetEquationLatexStringWithResults(_unitService.StressConverter);
        var equationFc0 = model.Eq2_17_DesignResistanceFc0d.GetEquationLatexStringWithResults(_unitService.StressConverter);
        var equationUtilization1 = model.Eq6_35_LTBAndBucklingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);

        var equationSigmaMd0 = model.Eq_SigmaMyd.GetEquationLatexStringWithResults(_unitService.StressConverter);
        var equationFmd0 = model.Eq2_17_DesignResistanceFmd.GetEquationLatexStringWithResults(_unitService.StressConverter);

        var tableWidths = new double[] { 5, 7, 5 };
        var table = TableFactory.SetupStandardDesignEquationTable(tableWidths);
        table.AddTableRowWithImages(new EquationImage(equationSigmaCd0), new EquationImage(equationFc0), new EquationImage(equationUtilization1));
        table.AddTableRowWithImages(new EquationImage(equationSigmaMd0), new EquationImage(equationFmd0));

        var kmodParagraph = (new CustomParagraph(model.Eq_kMod.GetkModString()).Paragraph);
        var kcritParagraph = (new CustomParagraph($"k_{{crit}} = {model.Eq6_34_Kcrit.kCrit.ToString("N3")}").Paragraph);
        // k_c,z is formatted here from its numeric value, unlike the column buckling check, which
        // uses the factor's own text.
        var kczParagraph = (new CustomParagraph($"k_{{c,z}} = {model.Eq6_26_Kcz.kcz.ToString("N3")}").Paragraph);

        table.AddTableRowWithTextLeft(kmodParagraph, kcritParagraph, kczParagraph);

        document.LastSection.AddParagraph(model.Description, HeadingStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;
        var sectionalForceLocation = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter, _unitService.BendingMomentConverter)).Paragraph; ;
        sectionalForceLocation.Format.KeepWithNext = true;
        document.LastSection.Add(sectionalForceLocation);
        document.LastSection.Add(table);
    }
    /// <summary>
    /// German national annex variant of the lateral-torsional buckling check. It has two
    /// utilizations: one tied to strong-axis bending, the other handed to the next row shown.
    /// </summary>
    internal static void SetEquationToPdf(this Section6_3_3_GermanNA model, Document document, LoadCombination loadCombination)
    {
        var tableWidths = new double[] { 5, 7, 5 };
        var table = TableFactory.SetupStandardDesignEquationTable(tableWidths);
        var equationSigmaMd0 = model.Eq_SigmaMyd.GetEquationLatexStringWithResults(_unitService.StressConverter);
        var equationFmd0 = model.Eq2_17_DesignResistanceFmyd.GetEquationLatexStringWithResults(_unitService.StressConverter);
        var equationUtilization1 = model.EqNA61_LTBAndBucklingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
        // The strong-axis bending row is always added and carries the first annex utilization.
        table.AddTableRowWithImages(new EquationImage(equationSigmaMd0), new EquationImage(equationFmd0), new EquationImage(equationUtilization1));

        var equationUtilization2 = model.EqNA60_LTBAndBucklingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
        // The second annex utilization goes to the weak-axis row if that row exists, otherwise to
        // the compression row.
        var eqImageUtilization = new EquationImage(equationUtilization2);
        if (model.Eq_SigmaMzd.Sigma != 0)
        {
            var equationSigmaMd3 = model.Eq_SigmaMzd.GetEquationLatexStringWithResults(_unitService.StressConverter);
            var equationFmd3 = model.Eq2_17_DesignResistanceFmzd.GetEquationLatexStringWithResults(_unitService.StressConverter);
            table.AddTableRowWithImages(new EquationImage(equationSigmaMd3), new EquationImage(equationFmd3), eqImageUtilization);
            // Cleared once used so the compression row below does not show the same image again.
            eqImageUtilization = null;
        }
        // The compression row appears only for a non-zero compressive stress. If neither this row
        // nor the weak-axis row is added, the second utilization is not placed in the table.
        if (model.Eq_SigmaC0d.Sigma != 0)
        {
            var equationSigmaCd0 = model.Eq_SigmaC0d.GetEquationLatexStringWithResults(_unitService.StressConverter);
            var equationFc0 = model.Eq2_17_DesignResistanceFc0d.GetEquationLatexStringWithResults(_unitService.StressConverter);
            table.AddTableRowWithImages(new EquationImage(equationSigmaCd0), new EquationImage(equationFc0), eqImageUtilization);
        }
        
        var kmodParagraph = (new CustomParagraph(model.Eq_kMod.GetkModString()).Paragraph);
        var kcritParagraph = (new CustomParagraph($"k_{{crit}} = {model.Eq6_34_Kcrit.kCrit.ToString("N3")}").Paragraph);

        var kcyParagraph = (new CustomParagraph(model.Eq6_25_Kcy.GetKcyText()).Paragraph);
        var kczParagraph = (new CustomParagraph(model.Eq6_26_Kcz.GetKczText()).Paragraph);

        // Four factor columns with widths 5 + 2.4 + 2.2 + 7.4 = 17. The wide last column leaves
        // room for the k_c,z text.
        var eqTableWidths2 = new double[] { 5, 2.4, 2.2, 7.4 };
        var table2 = TableFactory.SetupStandardDesignEquationTable(eqTableWidths2);
        table2.AddTableRowWithTextLeft(kmodParagraph, kcritParagraph, kcyParagraph, kczParagraph);

        document.LastSection.AddParagraph(model.Description, HeadingStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;
        var sectionalForceLocation = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter, _unitService.BendingMomentConverter)).Paragraph; ;
        sectionalForceLocation.Format.KeepWithNext = true;
        document.LastSection.Add(sectionalForceLocation);
        document.LastSection.Add(table);
        document.LastSection.Add(table2);
    }

    /// <summary>
    /// Linear summation check: the model itself supplies the overall utilization, which goes in the
    /// compression row, while bending rows show only stress and resistance.
    /// </summary>
    internal static void SetEquationToPdf(this LinearSummation model, Document document, LoadCombination loadCombination)
    {
        var tableWidths = new double[] { 5, 7, 5 };
        var table = TableFactory.SetupStandardDesignEquationTable(tableWidths);
        var equationSigmaCd0 = model.Eq_SigmaC0d.GetEquationLatexStringWithResults(_unitService.StressConverter);
        var equationFc0 = model.Eq2_17_DesignResistanceFc0d.GetEquationLatexStringWithResults(_unitService.StressConverter);
        // The utilization string is taken from the model object directly rather than from a named
        // utilization equation.
        var equationUtilization = model.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);

        table.AddTableRowWithImages(new EquationImage(equationSigmaCd0), new EquationImage(equationFc0), new EquationImage(equationUtilization));

        // Each bending row is added only for a non-zero stress and has two images, so the
        // utilization column stays empty below the first row.
        if (model.Eq_SigmaMyd.Sigma != 0)
        {
            var equationSigmaMd3 = model.Eq_SigmaMyd.GetEquationLatexStringWithResults(_unitService.StressConverter);
            var equationFmd3 = model.Eq2_17_DesignResistanceFmyd.GetEquationLatexStringWithResults(_unitService.StressConverter);
            table.AddTableRowWithImages(new EquationImage(equationSigmaMd3), new EquationImage(equationFmd3));
        }
        if (model.Eq_SigmaMzd.Sigma != 0)
        {
            var equationSigmaMd3 = model.Eq_SigmaMzd.GetEquationLatexStringWithResults(_unitService.StressConverter);
            var equationFmd3 = model.Eq2_17_DesignResistanceFmzd.GetEquationLatexStringWithResults(_unitService.StressConverter);
            table.AddTableRowWithImages(new EquationImage(equationSigmaMd3), new EquationImage(equationFmd3));
        }

        document.LastSection.AddParagraph(model.Description, HeadingStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;
        var sectionalForceLocation = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter, _unitService.BendingMomentConverter)).Paragraph; ;
        sectionalForceLocation.Format.KeepWithNext = true;
        document.LastSection.Add(sectionalForceLocation);
        document.LastSection.Add(table);
    }

    /// <summary>
    /// General-method stability check. Only the buckling modes present on the model are reported.
    /// Their critical values open the table, available utilizations are dealt out to the stress
    /// rows, and reduction factors close it.
    /// </summary>
    internal static void SetEquationToPdf(this DecoupledGeneralMethod model, Document document, LoadCombination loadCombination)
    {
        var tableWidths = new double[] { 5, 7, 5 };
        var table = TableFactory.SetupStandardDesignEquationTable(tableWidths);

        // Three slots, filled left to right with whichever critical values exist, so no gap is
        // left between them.
        var columnCount = new List<Paragraph?>() { null, null, null };

        if (model.Chi_LTB != null)
            columnCount[3 - columnCount.Count(item => item is null)] = new CustomParagraph($"M_{{cr}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Mcr)}").Paragraph;
        if (model.Chi_y != null)
            columnCount[3 - columnCount.Count(item => item is null)] = new CustomParagraph($"N_{{cr,y}} = {_unitService.ForceConverter.GetDisplayString(model.Ncr_y)}").Paragraph;
        if (model.Chi_z != null)
            columnCount[3 - columnCount.Count(item => item is null)] = new CustomParagraph($"N_{{cr,z}} = {_unitService.ForceConverter.GetDisplayString(model.Ncr_z)}").Paragraph;
        // This row is always added, even when all three slots are null.
        table.AddTableRowWithTextLeft(columnCount[0], columnCount[1], columnCount[2]);

        // Utilizations are collected in a fixed order, skipping any that are null: annex 6.1,
        // annex 6.0, 6.33, then 6.24.
        var equationsUtilization = new List<string>();
        if (model.EqNA61_LTBAndBucklingUtilization != null)
            equationsUtilization.Add(model.EqNA61_LTBAndBucklingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter));
        if (model.EqNA60_LTBAndBucklingUtilization != null)
            equationsUtilization.Add(model.EqNA60_LTBAndBucklingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter));
        if (model.Eq6_33_LTBUtilization != null)
            equationsUtilization.Add(model.Eq6_33_LTBUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter));
        if (model.Eq6_24_CombinedBendingBucklingUtilization != null)
            equationsUtilization.Add(model.Eq6_24_CombinedBendingBucklingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter));

        // `i` points to the next unused utilization, so each collected utilization appears at most
        // once.
        int i = 0;
        if (model.Eq_SigmaMyd.Sigma != 0)
        {
            var equationSigmaMd3 = model.Eq_SigmaMyd.GetEquationLatexStringWithResults(_unitService.StressConverter);
            var equationFmd3 = model.Eq2_17_DesignResistanceFmyd.GetEquationLatexStringWithResults(_unitService.StressConverter);
            // A stress row takes the next utilization if one is left, otherwise it shows only
            // stress and resistance. For example, with two utilizations and rows for y-bending and
            // compression only, the y row gets the first and the compression row the second.
            if (i < equationsUtilization.Count)
            {
                var equationUtilization = equationsUtilization[i];
                i++;
                table.AddTableRowWithImages(new EquationImage(equationSigmaMd3), new EquationImage(equationFmd3), new EquationImage(equationUtilization));
            }
            else
                table.AddTableRowWithImages(new EquationImage(equationSigmaMd3), new EquationImage(equationFmd3));
        }
        // Weak-axis row, added under the same non-zero rule and using the same running index.
        if (model.Eq_SigmaMzd.Sigma != 0)
        {
            var equationSigmaMd3 = model.Eq_SigmaMzd.GetEquationLatexStringWithResults(_unitService.StressConverter);
            var equationFmd3 = model.Eq2_17_DesignResistanceFmzd.GetEquationLatexStringWithResults(_unitService.StressConverter);
            if (i < equationsUtilization.Count)
            {
                var equationUtilization = equationsUtilization[i];
                i++;
                table.AddTableRowWithImages(new EquationImage(equationSigmaMd3), new EquationImage(equationFmd3), new EquationImage(equationUtilization));
            }
            else
                table.AddTableRowWithImages(new EquationImage(equationSigmaMd3), new EquationImage(equationFmd3));
        }
        // The compression row is last in line. Any utilizations left over after this row are not
        // placed in the table.
        if (model.Eq_SigmaC0d.Sigma != 0)
        {
            var equationSigmaCd0 = model.Eq_SigmaC0d.GetEquationLatexStringWithResults(_unitService.StressConverter);
            var equationFc0 = model.Eq2_17_DesignResistanceFc0d.GetEquationLatexStringWithResults(_unitService.StressConverter);
            if (i < equationsUtilization.Count)
            {
                var equationUtilization = equationsUtilization[i];
                i++;
                table.AddTableRowWithImages(new EquationImage(equationSigmaCd0), new EquationImage(equationFc0), new EquationImage(equationUtilization));
            }
            else
                table.AddTableRowWithImages(new EquationImage(equationSigmaCd0), new EquationImage(equationFc0));
        }

        // The reduction factors use the same slot-filling rule as the critical values, so each
        // factor sits under its matching critical value in the same column.
        var columnCountRow = new List<Paragraph?>() { null, null, null };

        if (model.Chi_LTB != null)
            columnCountRow[3 - columnCountRow.Count(item => item is null)] = new CustomParagraph($"k_{{crit}} = {model.Chi_LTB.kCrit.ToString("N3")}").Paragraph;
        if (model.Chi_y != null)
            columnCountRow[3 - columnCountRow.Count(item => item is null)] = new CustomParagraph($"k_{{cy}} = {model.Chi_y.Chi.ToString("N3")}").Paragraph;
        if (model.Chi_z != null)
            columnCountRow[3 - columnCountRow.Count(item => item is null)] = new CustomParagraph($"k_{{cz}} = {model.Chi_z.Chi.ToString("N3")}").Paragraph;
        // This closing factor row is added even when none of the three factors exists.
        table.AddTableRowWithTextLeft(columnCountRow[0], columnCountRow[1], columnCountRow[2]);


        document.LastSection.AddParagraph(model.Description, HeadingStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;
        // Force and moment converters are both passed, since this check involves both axial force
        // and bending.
        var sectionalForceLocation = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter, _unitService.BendingMomentConverter)).Paragraph; ;
        sectionalForceLocation.Format.KeepWithNext = true;
        document.LastSection.Add(sectionalForceLocation);
        document.LastSection.Add(table);
    }
}
