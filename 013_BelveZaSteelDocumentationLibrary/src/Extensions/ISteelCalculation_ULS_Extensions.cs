/*
 * Appends the ultimate-limit-state steel check results from the EN1993_1_1 model types to a
 * MigraDoc document, one SetEquationToPdf overload per check type. Each overload reads the
 * finished results from its model and formats the design forces through converters from one shared
 * UnitService. It builds LaTeX-style strings, wraps them in EquationImage objects and places them
 * in a table made by TableFactory. The usual order written to the document's last section is a
 * description heading, then a forces-and-location paragraph, then the table, linked by
 * KeepWithNext so they stay together on a page. The buckling, LTB and bending-with-compression
 * overloads first test a proneness flag and write a message instead when it is false.
 */
using MigraDocCore.DocumentObjectModel;
using BelveZa.Library.Models;
using BelveZa.Steel.Documentation.Library.Services;
using BelveZa.Steel.Documentation.Library.Settings;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndAxialForce;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndShear;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingShearAndAxialForce;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingMoment;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Compression;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.ElasticStress;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Shear;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Torsion;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_8_BendingAndShear;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_9_BendingAndAxialForce;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.Buckling;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.LateralTorsionalBuckling;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling;
using BelveZa.Steel.DesktopUI.Library.Equations.Extensions;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.BendingAndCompression;
using EvmeLia.Migradoc.Library.Extensions;
using EvmeLia.Migradoc.Library.Models;
using EvmeLia.Migradoc.Standard.Library.Factories;
using EvmeLia.Migradoc.Standard.Library.Models;
using CustomParagraph = EvmeLia.Migradoc.Standard.Library.Models.CustomParagraph;
using GarveZa.Library;

namespace BelveZa.Steel.Documentation.Library.Extensions
{
	/// <summary>
	/// Static extension holder: every method takes a finished check model, the target Document and
	/// the LoadCombination that the model uses to build its location text. Every method appends to
	/// document.LastSection, so the caller must have added at least one section first. Nothing is
	/// returned, and callers see the result only as new paragraphs and tables.
	/// </summary>
	internal static class ISteelCalculation_ULS_Extensions
	{
      /// <summary>
      /// One UnitService instance shared by all overloads. Each value picks its converter by
      /// quantity: BendingMomentConverter for moments (torsion T_Ed included), ForceConverter for
      /// axial and shear forces, StressConverter for stresses, XAxesConverter for lengths and
      /// positions, and UtilizationConverter for utilization ratios. It is set once by the static
      /// initializer, before the first method of the class runs.
      /// </summary>
      private static readonly UnitService _unitService = UnitService.GetInstance();

      #region CS BendingMoment

      /// <summary>
      /// Writes the cross-section bending check: the moment resistance from Eq_McRd sits beside the
      /// Eq6_12 utilization in one table row, under a line giving M_Ed and where it acts.
      /// </summary>
      internal static void SetEquationToPdf(this CS_BendingMomentBase model, Document document, LoadCombination LoadCombination)
	   {
         var m_unitConverter = _unitService.BendingMomentConverter;
         // The location line starts with the acting moment in display units, then appends the
         // model's own location text for this load combination, for example "M_{Ed} = <moment>,
         // <location>".
         var locationString = "M_{Ed} = " + m_unitConverter.GetDisplayString(model.MEd) + ", "
            + model.GetLocationString(LoadCombination);

         // The resistance string takes the moment converter and the utilization string takes the
         // utilization converter, so each value is shown in its own unit.
         var equationString_Utilization = model.Section6_2_5.Eq6_12.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
         var equationString_MoRd = model.Section6_2_5.Eq_McRd.GetEquationLatexStringWithResults(m_unitConverter);

         var equationImage_MoRd = new EquationImage(equationString_MoRd);
         var equationImage_Utilization = new EquationImage(equationString_Utilization);

         // Three relative column widths, 5, 7 and 5, with the widest one in the middle. The same
         // array recurs in most overloads below, so changing it here changes only this check's
         // layout.
         double[] widths = new double[3] { 5, 7, 5 };
         var equationTable = TableFactory.SetupStandardDesignEquationTable(widths);
         // Resistance goes first and utilization last; null is passed for the middle position,
         // which this check has no value for.
         equationTable.AddTableRowWithImages(equationImage_MoRd, null, equationImage_Utilization);

         // KeepWithNext on the heading, on the location paragraph and the order in which they are
         // added keep heading, location line and table on one page. Adding the table before the
         // paragraphs would leave the flags chaining to the wrong blocks.
         document.LastSection
            .AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle)
            .Format.KeepWithNext = true;

         // The location string is wrapped in CustomParagraph rather than passed to AddParagraph,
         // so it gets that type's handling of the "M_{Ed}" style tokens. Only its Paragraph is
         // added to the section.
         var locationParagraph = new CustomParagraph(locationString).Paragraph;
         locationParagraph.Format.KeepWithNext = true;
         document.LastSection.Add(locationParagraph);

         document.LastSection.Add(equationTable);
      }

      #endregion // CS BendingMoment

      #region CS BendingAndShear

      /// <summary>
      /// Writes the bending-with-shear check. The concrete BendingAndShearCalculator type decides
      /// which reduced-resistance equation, rho value and utilization are shown. An unknown
      /// calculator type throws before anything is written to the document.
      /// </summary>
      internal static void SetEquationToPdf(this CS_BendingAndShearBase model, Document document, LoadCombination LoadCombination)
      {
         var m_unitConverter = _unitService.BendingMomentConverter;
         var f_unitConverter = _unitService.ForceConverter;

         // The location line shows both actions that interact in this check, the major-axis moment
         // MyEd and the shear VzEd, each through its own converter, followed by the model's
         // location text.
         var locationString = "M_{Ed} = " + m_unitConverter.GetDisplayString(model.BeamSection.SectionalForce.MyEd) 
            + ", V_{ZEd} = " + f_unitConverter.GetDisplayString(model.BeamSection.SectionalForce.VzEd)
            + ", " + model.GetLocationString(LoadCombination);

         var equationString_Utilization = model.GetUtilizationLatexStringWithResults(_unitService.UtilizationConverter);
         // These two strings are declared without values; every case of the switch below assigns
         // both or throws, so they are set before use.
         string equationString_MVdRd;
         string equationString_Rho;

         #region Switch Calculator

         // Type patterns are tested top to bottom and the first match wins. If one calculator type
         // derives from another, the more specific case has to stay above it or it would never be
         // reached.
         switch (model.BendingAndShearCalculator)
         {
            // This branch shows the Eq6_30 reduced moment resistance and its own Eq6_12
            // utilization. rho is printed with the "N3" format, for example 0.45678 becomes
            // "0.457" in cultures using a dot as decimal separator.
            case Section6_2_8_5 eq6_30:
               equationString_MVdRd = eq6_30.Eq6_30.GetEquationLatexStringWithResults(m_unitConverter);
               // The C# literal "\\rho" produces the single-backslash LaTeX command \rho in the
               // string; all other backslashes in this file work the same way.
               equationString_Rho = "\\rho = " + eq6_30.Eq_Rho.rho.ToString("N3");
               equationString_Utilization = eq6_30.Eq6_12.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
               break;
            case Section6_2_8 eq6_2_8:
               // This branch has no ready equation string, so it builds "M_{Rd,red} = M_{Rd}·(1-ρ)
               // = <value>" by hand. The value shown is McRd of the calculator run with reduced
               // fy, and the utilization comes from that same calculator's Eq6_12.
               equationString_MVdRd = "M_{Rd,red} = M_{Rd}\\cdot (1-\\rho) = " + m_unitConverter.GetDisplayString(eq6_2_8.BendingMomentCalculatorReducedFy.McRd);
               equationString_Rho = "\\rho = " + eq6_2_8.Eq_Rho.rho.ToString("N3");
               equationString_Utilization = eq6_2_8.BendingMomentCalculatorReducedFy.Eq6_12.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
               break;
            case Section6_2_8_ReducedfyOnShearAreaClass1OrClass2 eqReducedfy:
               // For class 1 or 2 sections with fy reduced on the shear area, Eq_MvRd supplies the
               // reduced resistance and Eq_BendingShearMomentUtilization the utilization.
               equationString_MVdRd = eqReducedfy.Eq_MvRd.GetEquationLatexStringWithResults(m_unitConverter);
               equationString_Rho = "\\rho = " + eqReducedfy.Eq_Rho.rho.ToString("N3");
               equationString_Utilization = eqReducedfy.Eq_BendingShearMomentUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
               break;
            default:
               // Reached only when the calculator matches none of the three cases; no paragraph or
               // table has been added yet, so the document is left unchanged.
               throw new Exception("Unknown Type");
         }

         #endregion // Switch Calculator

         var equationImage_MsRd = new EquationImage(equationString_MVdRd);
         var equationImage_Utilization = new EquationImage(equationString_Utilization);
         var equationImage_Rho = new EquationImage(equationString_Rho);

         double[] widths = new double[3] { 5, 7, 5 };
         var equationTable = TableFactory.SetupStandardDesignEquationTable(widths);

         // First row: reduced resistance, an empty middle position, utilization. A second row
         // below holds rho alone in the first position.
         equationTable.AddTableRowWithImages(equationImage_MsRd, null, equationImage_Utilization);
         equationTable.AddTableRowWithImages(equationImage_Rho, null, null);

         document.LastSection
            .AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle)
            .Format.KeepWithNext = true;

         var locationParagraph = new CustomParagraph(locationString).Paragraph;
         locationParagraph.Format.KeepWithNext = true;
         document.LastSection.Add(locationParagraph);

         document.LastSection.Add(equationTable);
      }

      #endregion // BendingAndShear

      #region CS Shear

      /// <summary>
      /// Writes the cross-section shear check: shear resistance from Eq_VcRd beside the Eq6_17
      /// utilization, under a line giving V_Ed.
      /// </summary>
      internal static void SetEquationToPdf(this CS_ShearBase model, Document document, LoadCombination LoadCombination)
      {
         var unitConverter = _unitService.ForceConverter;

         // The ForceConverter formats both V_Ed here and the resistance below, so the shear action
         // and resistance appear in the same unit.
         var locationString = "V_{Ed} = " + unitConverter.GetDisplayString(model.VEd) + ", " + model.GetLocationString(LoadCombination);
         var equationString_Utilization = model.Section6_2_6.Eq6_17.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
         var equationString_Force = model.Section6_2_6.Eq_VcRd.GetEquationLatexStringWithResults(unitConverter);

         var equationImage_VcRd = new EquationImage(equationString_Force);
         var equationImage_Utilization = new EquationImage(equationString_Utilization);

         double[] widths = new double[3] { 5, 7, 5 };
         var equationTable = TableFactory.SetupStandardDesignEquationTable(widths);
         equationTable.AddTableRowWithImages(equationImage_VcRd, null, equationImage_Utilization);

         document.LastSection
            .AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle)
            .Format.KeepWithNext = true;

         var locationParagraph = new CustomParagraph(locationString).Paragraph;
         locationParagraph.Format.KeepWithNext = true;
         document.LastSection.Add(locationParagraph);

         document.LastSection.Add(equationTable);
      }

      #endregion // CS Shear

      #region CS Shear Buckling

      /// <summary>
      /// Writes the shear buckling result as a single Eq6_22 image with no table. Unlike the other
      /// overloads, the LoadCombination is not used to build a location line.
      /// </summary>
      internal static void SetEquationToPdf(this CS1034_ShearBuckling model, Document document, LoadCombination LoadCombination)
      {
         // Eq6_22 gets its LaTeX string without a converter argument, unlike the other utilization
         // strings in this file.
         var equationString_Utilization = model.Eq6_22.GetEquationLatexStringWithResults();
         var equationImage_Utilization = new EquationImage(equationString_Utilization);

         document.LastSection
            .AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle)
            .Format.KeepWithNext = true;

         // The image goes inside a fresh paragraph rather than a table. KeepWithNext on that
         // paragraph ties it to the comment paragraph added next, and the heading's KeepWithNext
         // ties the heading to the image.
         var results = document.LastSection.AddParagraph();
         results.Add(equationImage_Utilization.MigraDocImage);
         results.Format.KeepWithNext = true;

         // The equation's Comment text is added as a plain paragraph after the image and carries
         // no KeepWithNext, so whatever follows it may start on a new page.
         document.LastSection.AddParagraph(model.Eq6_22.Comment);
      }

      #endregion // CS Shear Buckling

      #region CS Elastic Stress
      /// <summary>
      /// Writes the elastic stress check: the longitudinal stress sigma_x,Ed and the shear stress
      /// tau_Ed, both from Section6_2_1, beside the combined utilization.
      /// </summary>
      internal static void SetEquationToPdf(this CS_ElasticStress_Base model, Document document, LoadCombination LoadCombination)
      {
         var unitConverter = _unitService.StressConverter;

         // No force values are prefixed here; the location line is only the model's own location
         // text for this load combination.
         var locationString = model.GetLocationString(LoadCombination);

         var equationString_Utilization = model.Section6_2_1.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
         // Both stresses go through StressConverter and are printed as "<symbol>= <value>" with no
         // equation steps, while the utilization below is a full equation string.
         var equationString_XStress = "\\sigma_{x,Ed}= " + unitConverter.GetDisplayString(model.Section6_2_1.Sigma_XEd);
         var equationString_ShearStress = "\\tau_{Ed}= " + unitConverter.GetDisplayString(model.Section6_2_1.Tau_Ed);

         var equationImage_XStress = new EquationImage(equationString_XStress);
         var equationImage_ShearStress = new EquationImage(equationString_ShearStress);
         var equationImage_Utilization = new EquationImage(equationString_Utilization);

         double[] widths = new double[3] { 5, 7, 5 };
         var equationTable = TableFactory.SetupStandardDesignEquationTable(widths);
         // Four arguments are passed to a table set up from three widths: sigma, tau, utilization
         // and a trailing null.
         equationTable.AddTableRowWithImages(equationImage_XStress, equationImage_ShearStress, equationImage_Utilization, null);

         document.LastSection
            .AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle)
            .Format.KeepWithNext = true;

         // Unlike most overloads, the location text is handed straight to AddParagraph instead of
         // going through CustomParagraph.
         document.LastSection.AddParagraph(locationString).Format.KeepWithNext = true;

         document.LastSection.Add(equationTable);
      }
      #endregion // CS Elastic Stress

      #region CS Torsion

      /// <summary>
      /// Writes the torsion check: torsional resistance from Eq_TRd beside the Eq6_23 utilization,
      /// under a line giving T_Ed.
      /// </summary>
      internal static void SetEquationToPdf(this CS1040_Torsion model, Document document, LoadCombination LoadCombination)
      {
         var m_unitConverter = _unitService.BendingMomentConverter;

         // T_Ed is read from the sectional force's MxEd, the moment about the member axis, and
         // formatted with the bending moment converter because torque has the same unit as a
         // moment.
         var locationString = "T_{Ed} = " + m_unitConverter.GetDisplayString(model.Section6_2_7.BeamSection.SectionalForce.MxEd) 
            + ", " + model.GetLocationString(LoadCombination);

         var equationString_Utilization = model.Section6_2_7.Eq6_23.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
         var equationString_TRd = model.Section6_2_7.Eq_TRd.GetEquationLatexStringWithResults(m_unitConverter);

         var equationImage_TRd = new EquationImage(equationString_TRd);
         var equationImage_Utilization = new EquationImage(equationString_Utilization);

         double[] widths = new double[3] { 5, 7, 5 };
         var equationTable = TableFactory.SetupStandardDesignEquationTable(widths);
         equationTable.AddTableRowWithImages(equationImage_TRd, null, equationImage_Utilization);

         document.LastSection
            .AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle)
            .Format.KeepWithNext = true;

         var locationParagraph = new CustomParagraph(locationString).Paragraph;
         locationParagraph.Format.KeepWithNext = true;
         document.LastSection.Add(locationParagraph);

         document.LastSection.Add(equationTable);
      }

      #endregion // CS Torsion

      #region CS TorsionAndShear

      /// <summary>
      /// Writes the combined torsion-and-shear check: the reduced plastic shear resistance
      /// Eq_VplTRd beside the Eq6_25 utilization.
      /// </summary>
      internal static void SetEquationToPdf(this CS1041_TorsionAndShear model, Document document, LoadCombination LoadCombination)
      {
         var unitConverter = _unitService.ForceConverter;

         // The model builds the whole location line itself from the load combination and three
         // converters (position along the member, force and moment), so no symbol prefix is added
         // here.
         var locationString = model.GetSectionalForceLocationString(LoadCombination, _unitService.XAxesConverter, _unitService.ForceConverter, _unitService.BendingMomentConverter);
         var equationString_Utilization = model.Section6_2_7_9.Eq6_25.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
         // Only the force converter is needed for the resistance here, since V_pl,T,Rd is a shear
         // force.
         var equationString_VplTRd = model.Section6_2_7_9.Eq_VplTRd.GetEquationLatexStringWithResults(unitConverter);

         var equationImage_VplTRd = new EquationImage(equationString_VplTRd);
         var equationImage_Utilization = new EquationImage(equationString_Utilization);

         double[] widths = new double[3] { 5, 7, 5 };
         var equationTable = TableFactory.SetupStandardDesignEquationTable(widths);
         equationTable.AddTableRowWithImages(equationImage_VplTRd, null, equationImage_Utilization);

         document.LastSection
            .AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle)
            .Format.KeepWithNext = true;

         var locationParagraph = new CustomParagraph(locationString).Paragraph;
         locationParagraph.Format.KeepWithNext = true;
         document.LastSection.Add(locationParagraph);

         document.LastSection.Add(equationTable);
      }

      #endregion // CS TorsionAndShear

      #region CS LTB 

      /// <summary>
      /// Writes the lateral-torsional buckling check. When the member is prone to LTB it shows
      /// resistance, utilization, M_cr and chi_LT. Otherwise it writes the description in italics
      /// followed by the model's explanatory message, with no table.
      /// </summary>
      internal static void SetEquationToPdf(this ST_LTBBase model, Document document, LoadCombination LoadCombination)
      {
         var m_unitConverter = _unitService.BendingMomentConverter;
         if (model.IsProneToLTB)
         {
            // The location line for LTB takes the major-axis moment MyEd from the Section6_3_2
            // beam section, then the model's location text.
            var locationString = "M_{Ed} = " + m_unitConverter.GetDisplayString(model.Section6_3_2.BeamSection.SectionalForce.MyEd) 
               + ", " + model.GetLocationString(LoadCombination);

            // Eq6_54 supplies the utilization and Eq6_55 the buckling resistance moment M_b,Rd,
            // each formatted with its own converter.
            var equationString_Utilization = model.Section6_3_2.Eq6_54.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            var equationString_MbRd = model.Section6_3_2.Eq6_55.GetEquationLatexStringWithResults(m_unitConverter);
            var equationString_Mcr = "M_{cr} = " + m_unitConverter.GetDisplayString(model.Section6_3_2.Mcr);
            // chi_LT is rounded with Math.Round to two places and printed with default ToString,
            // so trailing zeros drop: 0.8765 gives "0.88" but 0.9 gives "0.9". Math.Round by
            // default rounds a midpoint to even, so 0.125 gives 0.12.
            var equationString_ChiLT = "\\chi_{LT} = " + Math.Round(model.Section6_3_2.Section_ChiLT.ChiLT, 2).ToString();

            var equationImage_MoRd = new EquationImage(equationString_MbRd);
            var equationImage_Utilization = new EquationImage(equationString_Utilization);
            var equationImage_Mcr = new EquationImage(equationString_Mcr);
            var equationImage_ChiLT = new EquationImage(equationString_ChiLT);

            double[] widths = new double[3] { 5, 7, 5 };
            var equationTable = TableFactory.SetupStandardDesignEquationTable(widths);
            equationTable.AddTableRowWithImages(equationImage_MoRd, null, equationImage_Utilization);
            // Second row holds M_cr and chi_LT in the first two positions and passes two nulls
            // after them, four arguments in all.
            equationTable.AddTableRowWithImages(equationImage_Mcr, equationImage_ChiLT, null, null);

            document.LastSection
               .AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle)
               .Format.KeepWithNext = true;

            var locationParagraph = new CustomParagraph(locationString).Paragraph;
            locationParagraph.Format.KeepWithNext = true;
            document.LastSection.Add(locationParagraph);

            document.LastSection.Add(equationTable);
         }
         else
         {
            // The message takes the moment converter, so any moment values inside the explanation
            // use the same unit as the rest of the report.
            var reason = model.GetMessage(m_unitConverter);

            // In this branch the description is added as italic formatted text in a plain
            // paragraph, not with the heading style, and neither paragraph sets KeepWithNext.
            document.LastSection.AddParagraph().AddFormattedText(model.Description, MigraDocCore.DocumentObjectModel.TextFormat.Italic);
            document.LastSection.Add(new CustomParagraph(reason).Paragraph);
         }
      }

      /// <summary>
      /// Writes the general method for lateral-torsional buckling from Section6_3_4. The Eq6_64
      /// slenderness equation spans three columns next to the utilization, and a second row lists
      /// chi_op, alpha_ult,k and alpha_cr,op. When the member is not prone to LTB it writes an
      /// italic description and a message instead.
      /// </summary>
      internal static void SetEquationToPdf(this ST1202_LTBGeneral model, Document document, LoadCombination LoadCombination)
      {
         if (model.IsProneToLTB)
         {
            var locationString = model.GetLocationString(LoadCombination);

            var equationString_Utilization = model.Section6_3_4.Eq6_3_4_GMUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            var equationString_LambdaOp = model.Section6_3_4.Eq6_64.GetEquationLatexStringWithResults();
            // Despite its name, equationString_Mcr holds alpha_ult,k here, and
            // equationString_ChiLT on the next line holds alpha_cr,op. Both use "N2", so 12.3456
            // becomes "12.35".
            var equationString_Mcr = "\\alpha_{ult,k} = " + model.Section6_3_4.Eq6_64.AlphaUltk.ToString("N2");
            var equationString_ChiLT = "\\alpha_{cr,op} = " + model.Section6_3_4.Eq6_64.AlphaCrOp.ToString("N2");
            // chi_op is rounded to two places with Math.Round and printed with default ToString,
            // so 0.9 prints as "0.9" rather than "0.90".
            var equationString_ChiOp = "\\chi_{op} = " + Math.Round(model.Section6_3_4.ChiOp, 2).ToString();

            var equationImage_Eq6X64 = new EquationImage(equationString_LambdaOp);
            var equationImage_Eq6_3_4_GMUtilization = new EquationImage(equationString_Utilization);
            var equationImage_Chi_Op = new EquationImage(equationString_ChiOp);
            var equationImage_Alpha_Ult_k = new EquationImage(equationString_Mcr);
            var equationImage_Alpha_Cr_Op = new EquationImage(equationString_ChiLT);

            // Four columns of widths 4, 4, 4 and 5; the first three together give Eq6_64 a width
            // of 12 against 5 for the utilization.
            double[] widths = new double[4] { 4, 4, 4, 5 };
            var equationTable = TableFactory.SetupStandardDesignEquationTable(widths);
            var row1 = equationTable.AddTableRowWithImages(equationImage_Eq6X64, null, null, equationImage_Eq6_3_4_GMUtilization);
            // MergeRight = 2 joins the first cell with the two cells to its right, so the long
            // Eq6_64 image is not squeezed into one narrow column. This must run after the row
            // exists, which is why the returned row is kept.
            row1.Cells[0].MergeRight = 2;
            // Second row: chi_op, alpha_ult,k, alpha_cr,op and an empty last position under the
            // utilization.
            equationTable.AddTableRowWithImages(equationImage_Chi_Op, equationImage_Alpha_Ult_k, equationImage_Alpha_Cr_Op, null);

            document.LastSection
               .AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle)
               .Format.KeepWithNext = true;

            // The location text goes straight to AddParagraph here and is kept with the table
            // through KeepWithNext.
            document.LastSection.AddParagraph(locationString).Format.KeepWithNext = true;

            document.LastSection.Add(equationTable);
         }
         else
         {
            // GetMessage is called without a converter here, unlike the LTB overload above, which
            // passes the moment converter.
            var reason = model.GetMessage();

            document.LastSection.AddParagraph().AddFormattedText(model.Description, MigraDocCore.DocumentObjectModel.TextFormat.Italic);
            document.LastSection.Add(new CustomParagraph(reason).Paragraph);
         }
      }

      #endregion // CS LTB


      #region CS Tension

      /// <summary>
      /// Writes the tension check: plastic axial resistance from Eq6_6 beside the Eq6_5
      /// utilization, under a line giving N_Ed.
      /// </summary>
      internal static void SetEquationToPdf(this CS1000_Tension model, Document document, LoadCombination LoadCombination)
      {
         // Named m_unitConverter like the moment converters above, but this is the ForceConverter,
         // used for both N_Ed and N_pl,Rd.
         var m_unitConverter = _unitService.ForceConverter;

         var locationString = "N_{Ed} = " + m_unitConverter.GetDisplayString(model.Section6_2_3.NEd)
            + ", " + model.GetLocationString(LoadCombination);

         var equationString_Utilization = model.Section6_2_3.Eq6_5.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
         var equationString_NplRd = model.Section6_2_3.Eq6_6.GetEquationLatexStringWithResults(m_unitConverter);

         var equationImage_NRd = new EquationImage(equationString_NplRd);
         var equationImage_Utilization = new EquationImage(equationString_Utilization);

         double[] widths = new double[3] { 5, 7, 5 };
         var equationTable = TableFactory.SetupStandardDesignEquationTable(widths);
         equationTable.AddTableRowWithImages(equationImage_NRd, null, equationImage_Utilization);

         document.LastSection
            .AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle)
            .Format.KeepWithNext = true;
         
         var locationParagraph = new CustomParagraph(locationString).Paragraph;
         locationParagraph.Format.KeepWithNext = true;
         document.LastSection.Add(locationParagraph);

         document.LastSection.Add(equationTable);
      }

      #endregion // CS Tension

      #region BendingAndAxialForce

      /// <summary>
      /// Writes the bending-with-axial-force check for class 1 and 2 sections. The concrete
      /// utilization equation type decides whether one reduced moment resistance is shown
      /// (mono-axial) or two (bi-axial).
      /// </summary>
      internal static void SetEquationToPdf(this CS1060_BendingAndAxialForce model, Document document, LoadCombination LoadCombination)
      {
         var locationString = model.GetSectionalForceLocationString(LoadCombination, _unitService.XAxesConverter, _unitService.ForceConverter, _unitService.BendingMomentConverter);
         var equationString_Utilization = model.Section6_2_9_1_Class1And2.Eq_AxisBendingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
         
         // The switch expression maps a mono-axial equation to M_N,Rd and a bi-axial one to
         // M_N,y,Rd. Any other type throws before anything is written, leaving the document
         // unchanged.
         string equationString_mNRd = model.Section6_2_9_1_Class1And2.Eq_AxisBendingUtilization switch
         {
            Eq6_31_MonoAxialBendingClass1And2 mono => "M_{N,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(mono.MNRd),
            Eq6_41_2AxisBendingUtilization biAxial => "M_{N,y,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(biAxial.MNyRd),
            _ => throw new Exception("Unknown Type")
         };

         // Only the bi-axial case has a second resistance, M_N,z,Rd; for every other type this
         // string stays null.
         string? equationString_myNRd = model.Section6_2_9_1_Class1And2.Eq_AxisBendingUtilization switch
         {
            Eq6_41_2AxisBendingUtilization biAxial => "M_{N,z,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(biAxial.MNzRd),
            _ => null
         };

         var equationImage_mNRd = new EquationImage(equationString_mNRd);
         // The image is created only when there is text for it. In the mono-axial case the null
         // image is passed as the middle table position, so that row has just two values.
         EquationImage? equationImage_myNRd = null;
         if (equationString_myNRd is not null)
            equationImage_myNRd = new EquationImage(equationString_myNRd);
         var equationImage_Utilization = new EquationImage(equationString_Utilization);

         double[] widths = new double[3] { 5, 7, 5 };
         var equationTable = TableFactory.SetupStandardDesignEquationTable(widths);

         equationTable.AddTableRowWithImages(equationImage_mNRd, equationImage_myNRd, equationImage_Utilization);

         document.LastSection
            .AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle)
            .Format.KeepWithNext = true;

         var locationParagraph = new CustomParagraph(locationString).Paragraph;
         locationParagraph.Format.KeepWithNext = true;
         document.LastSection.Add(locationParagraph);

         document.LastSection.Add(equationTable);
      }
      /// <summary>
      /// Writes the class 3 bending-with-axial-force check from Section6_2_9_2_Class3. The location
      /// line shows both moments, and the table shows N_Rd, M_y,Rd and M_z,Rd beside the Eq6_2
      /// utilization.
      /// </summary>
      internal static void SetEquationToPdf(this CS1061_BendingAndAxialForce model, Document document, LoadCombination LoadCombination)
      {
         // Both moments are read from the utilization equation object itself rather than from the
         // beam section, so the line shows exactly the values that equation used.
         var locationString = "M_{y,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_2_Class3.Eq6_2AxialAndBendingUtilization.MyEd) 
            + ", M_{z,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_2_Class3.Eq6_2AxialAndBendingUtilization.MzEd) 
            + ", " + model.GetLocationString(LoadCombination);

         var equationString_Utilization = model.Section6_2_9_2_Class3.Eq6_2AxialAndBendingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
         // The resistances are single values formatted through converters, not full equation
         // strings. Despite its name, equationString_mNRd holds the axial resistance N_Rd.
         var equationString_mNRd = "N_{Rd} = " + _unitService.ForceConverter.GetDisplayString(model.Section6_2_9_2_Class3.Eq6_2AxialAndBendingUtilization.NRd);
         var equationString_myNRd = "M_{y,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_2_Class3.Eq6_2AxialAndBendingUtilization.MyRd);
         var equationString_mzNRd = "M_{z,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_2_Class3.Eq6_2AxialAndBendingUtilization.MzRd);

         var equationImage_NRd = new EquationImage(equationString_mNRd);
         var equationImage_MyRd = new EquationImage(equationString_myNRd);
         var equationImage_MzRd = new EquationImage(equationString_mzNRd);
         var equationImage_Utilization = new EquationImage(equationString_Utilization);

         // Four columns of widths 4, 4, 4 and 5, one for each resistance and a slightly wider one
         // for the utilization.
         double[] widths = new double[4] { 4, 4, 4, 5 };
         var equationTable = TableFactory.SetupStandardDesignEquationTable(widths);

         equationTable.AddTableRowWithImages(equationImage_NRd, equationImage_MyRd, equationImage_MzRd, equationImage_Utilization);

         document.LastSection
            .AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle)
            .Format.KeepWithNext = true;

         var locationParagraph = new CustomParagraph(locationString).Paragraph;
         locationParagraph.Format.KeepWithNext = true;
         document.LastSection.Add(locationParagraph);

         document.LastSection.Add(equationTable);
      }
      /// <summary>
      /// Writes the class 4 bending-with-axial-force check. Only the Eq6_44 utilization is drawn,
      /// while the two moments and the axial force appear in the location line.
      /// </summary>
      internal static void SetEquationToPdf(this CS1062_BendingAndAxialForce model, Document document, LoadCombination LoadCombination)
      {
         // MyEd, MzEd and NEd all come from the Eq6_44 equation object, in that order, followed by
         // the model's location text.
         var locationString = "M_{y,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_3_Class4.Eq6_44_AxialAndBendingUtilization.MyEd)
            + ", M_{z,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_3_Class4.Eq6_44_AxialAndBendingUtilization.MzEd)
            + ", N_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.Section6_2_9_3_Class4.Eq6_44_AxialAndBendingUtilization.NEd)
            + ", " + model.GetLocationString(LoadCombination);

         var equationString_Utilization = model.Section6_2_9_3_Class4.Eq6_44_AxialAndBendingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);

         var equationImage_Utilization = new EquationImage(equationString_Utilization);

         // Widths 5, 5 and 7 make the last column the widest, since the utilization is the only
         // image here.
         double[] widths = new double[3] { 5, 5, 7 };
         var equationTable = TableFactory.SetupStandardDesignEquationTable(widths);

         // The first two positions are passed as null and the utilization goes in the third, the
         // widest column.
         equationTable.AddTableRowWithImages(null, null, equationImage_Utilization);

         document.LastSection
            .AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle)
            .Format.KeepWithNext = true;

         var locationParagraph = new CustomParagraph(locationString).Paragraph;
         locationParagraph.Format.KeepWithNext = true;
         document.LastSection.Add(locationParagraph);

         document.LastSection.Add(equationTable);
      }
      /// <summary>
      /// Writes the bi-axial bending check for I-sections in class 1 or 2: M_y,Rd and M_z,Rd beside
      /// the combined utilization, with both acting moments in the location line.
      /// </summary>
      internal static void SetEquationToPdf(this CS1063_BiaxialBendingISections model, Document document, LoadCombination LoadCombination)
      {
         var locationString = "M_{y,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.BiaxialBending_Class1And2_ISection.Eq_BiAxialBendingISectionUtilization.MyEd)
            + ", M_{z,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.BiaxialBending_Class1And2_ISection.Eq_BiAxialBendingISectionUtilization.MzEd)
            + ", " + model.GetLocationString(LoadCombination);

         var equationString_Utilization = model.BiaxialBending_Class1And2_ISection.Eq_BiAxialBendingISectionUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
         // Both resistances come from the same utilization equation that produced the result, so
         // the numbers shown match the ratio beside them.
         var equationString_myRd = "M_{y,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(model.BiaxialBending_Class1And2_ISection.Eq_BiAxialBendingISectionUtilization.MyRd);
         var equationString_mzRd = "M_{z,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(model.BiaxialBending_Class1And2_ISection.Eq_BiAxialBendingISectionUtilization.MzRd);

         var equationImage_MyRd = new EquationImage(equationString_myRd);
         var equationImage_MzRd = new EquationImage(equationString_mzRd);
         var equationImage_Utilization = new EquationImage(equationString_Utilization);

         double[] widths = new double[3] { 5, 7, 5 };
         var equationTable = TableFactory.SetupStandardDesignEquationTable(widths);
         
         equationTable.AddTableRowWithImages(equationImage_MyRd, equationImage_MzRd, equationImage_Utilization);

         document.LastSection
            .AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle)
            .Format.KeepWithNext = true;

         var locationParagraph = new CustomParagraph(locationString).Paragraph;
         locationParagraph.Format.KeepWithNext = true;
         document.LastSection.Add(locationParagraph);

         document.LastSection.Add(equationTable);
      }

      /// <summary>
      /// Writes the class 1 and 2 variant of the Eq6_2 axial-and-bending check. Its layout matches
      /// the class 3 overload above, but the model builds the location line.
      /// </summary>
      internal static void SetEquationToPdf(this CS1065_BendingAndAxialForce model, Document document, LoadCombination LoadCombination)
      {
         // The model builds the location text from the three converters, so unlike the class 3
         // overload no M_{y,Ed}/M_{z,Ed} prefix is added here.
         var locationString = model.GetSectionalForceLocationString(LoadCombination, _unitService.XAxesConverter, _unitService.ForceConverter, _unitService.BendingMomentConverter);
         var equationString_Utilization = model.Section6_2_9_2_Class1_2.Eq6_2AxialAndBendingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
         var equationString_mNRd = "N_{Rd} = " + _unitService.ForceConverter.GetDisplayString(model.Section6_2_9_2_Class1_2.Eq6_2AxialAndBendingUtilization.NRd);
         var equationString_myNRd = "M_{y,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_2_Class1_2.Eq6_2AxialAndBendingUtilization.MyRd);
         var equationString_mzNRd = "M_{z,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_2_Class1_2.Eq6_2AxialAndBendingUtilization.MzRd);

         var equationImage_NRd = new EquationImage(equationString_mNRd);
         var equationImage_MyRd = new EquationImage(equationString_myNRd);
         var equationImage_MzRd = new EquationImage(equationString_mzNRd);
         var equationImage_Utilization = new EquationImage(equationString_Utilization);

         // Widths 3, 4, 3 and 7: the utilization gets the widest column, and M_y,Rd is a little
         // wider than N_Rd and M_z,Rd.
         double[] widths = new double[4] { 3, 4, 3, 7 };
         var equationTable = TableFactory.SetupStandardDesignEquationTable(widths);

         equationTable.AddTableRowWithImages(equationImage_NRd, equationImage_MyRd, equationImage_MzRd, equationImage_Utilization);

         document.LastSection
            .AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle)
            .Format.KeepWithNext = true;

         var locationParagraph = new CustomParagraph(locationString).Paragraph;
         locationParagraph.Format.KeepWithNext = true;
         document.LastSection.Add(locationParagraph);

         document.LastSection.Add(equationTable);
      }
      #endregion // BendingAndAxialForce

      #region BendingShearAndAxialForce

      /// <summary>
      /// Writes the combined bending, shear and axial force check. The resistances shown are the
      /// reduced M_N,z,Rd and M_N,y,Rd, beside the Eq6_41 two-axis utilization.
      /// </summary>
      internal static void SetEquationToPdf(this CS1070_BendingShearAndAxialForce model, Document document, LoadCombination LoadCombination)
      {
         // The moments and N_Ed come from the beam section's sectional force, but V_Ed comes from
         // Eq_RhoShear, the shear value used for the reduction factor.
         var locationString = "M_{y,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MyEd) 
            + ", M_{z,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MzEd)
            + ", V_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.Eq_RhoShear.VEd)
            + ", N_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.BeamSection.SectionalForce.NEd)
            + ", " + model.GetLocationString(LoadCombination);

         var equationString_Utilization = model.Eq6_41_2AxisBendingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
         var equationString_mzNRd = "M_{N,z,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(model.MNzRd);
         var equationString_myNRd = "M_{N,y,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(model.MNyRd);

         var equationImage_MzRd = new EquationImage(equationString_mzNRd);
         var equationImage_MyRd = new EquationImage(equationString_myNRd);
         var equationImage_Utilization = new EquationImage(equationString_Utilization);

         double[] widths = new double[3] { 5, 7, 5 };
         var equationTable = TableFactory.SetupStandardDesignEquationTable(widths);

         // The z-axis resistance is placed before the y-axis one in this row, the reverse of the
         // other overloads in this file.
         equationTable.AddTableRowWithImages(equationImage_MzRd, equationImage_MyRd, equationImage_Utilization);

         document.LastSection
            .AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle)
            .Format.KeepWithNext = true;

         var locationParagraph = new CustomParagraph(locationString).Paragraph;
         locationParagraph.Format.KeepWithNext = true;
         document.LastSection.Add(locationParagraph);

         document.LastSection.Add(equationTable);
      }

      #endregion // BendingShearAndAxialForce

      #region CS Compression

      /// <summary>
      /// Writes the cross-section compression check: resistance from Eq_NcRd beside the Eq6_9
      /// utilization, under a line giving N_Ed from Section6_2_4.
      /// </summary>
      internal static void SetEquationToPdf(this CS_CompressionBase model, Document document, LoadCombination LoadCombination)
      {
         var locationString = "N_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.Section6_2_4.NEd) 
            + ", " + model.GetLocationString(LoadCombination);

         var equationString_Utilization = model.Section6_2_4.Eq6_9.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
         var equationString_NcRd = model.Section6_2_4.Eq_NcRd.GetEquationLatexStringWithResults(_unitService.ForceConverter);

         var equationImage_NcRd = new EquationImage(equationString_NcRd);
         var equationImage_Utilization = new EquationImage(equationString_Utilization);

         double[] widths = new double[3] { 5, 7, 5 };
         var equationTable = TableFactory.SetupStandardDesignEquationTable(widths);
         equationTable.AddTableRowWithImages(equationImage_NcRd, null, equationImage_Utilization);

         document.LastSection
            .AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle)
            .Format.KeepWithNext = true;

         var locationParagraph = new CustomParagraph(locationString).Paragraph;
         locationParagraph.Format.KeepWithNext = true;
         document.LastSection.Add(locationParagraph);

         document.LastSection.Add(equationTable);
      }

      #endregion  // CS Compression

      #region BendingAndCompression

      /// <summary>
      /// Writes the y-axis interaction check for members in bending and compression. When prone to
      /// buckling it shows k_yy, k_yz and the Eq6_61 utilization; otherwise it shows the italic
      /// description and the model's Message.
      /// </summary>
      internal static void SetEquationToPdf(this ST1320_BendingAndCompressionYAxis model, Document document, LoadCombination LoadCombination)
      {
         if (model.IsProneToBuckling)
         {
            // All three actions are read from Eq6_61CombinedUtilization, so the forces in the
            // location line are those that fed the interaction formula.
            var locationString = "N_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.Section6_3_3.Eq6_61CombinedUtilization.NEd) 
               + ", M_{y,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_3.Eq6_61CombinedUtilization.MyEd)
               + ", M_{z,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_3.Eq6_61CombinedUtilization.MzEd)
               + ", " + model.GetLocationString(LoadCombination);

            var equationString_Utilization = model.Section6_3_3.Eq6_61CombinedUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            // The interaction factors use "N3", three decimals, for example 1.02349 becomes
            // "1.023".
            var equationString_Kyy = "k_{yy} = " + model.Section6_3_3.Eq6_61CombinedUtilization.kyy.ToString("N3");
            var equationString_Kyz = "k_{yz} = " + model.Section6_3_3.Eq6_61CombinedUtilization.kyz.ToString("N3");

            var image_Kyy = new EquationImage(equationString_Kyy);
            var image_Kyz = new EquationImage(equationString_Kyz);
            var image_Utilization = new EquationImage(equationString_Utilization);
            
            // Widths 3, 4 and 10 give the long interaction equation most of the row. The row call
            // passes four arguments, ending with null.
            double[] widths = new double[3] { 3, 4, 10 };
            var equationTable = TableFactory.SetupStandardDesignEquationTable(widths);
            equationTable.AddTableRowWithImages(image_Kyy, image_Kyz, image_Utilization, null);

            document.LastSection
               .AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle)
               .Format.KeepWithNext = true;

            var locationParagraph = new CustomParagraph(locationString).Paragraph;
            locationParagraph.Format.KeepWithNext = true;
            document.LastSection.Add(locationParagraph);

            document.LastSection.Add(equationTable);
         }
         else
         {
            // The non-prone branch uses the Message property directly, where the LTB and buckling
            // overloads call GetMessage.
            var reason = model.Message;

            document.LastSection.AddParagraph().AddFormattedText(model.Description, MigraDocCore.DocumentObjectModel.TextFormat.Italic);
            document.LastSection.Add(new CustomParagraph(reason).Paragraph);
         }
      }

      /// <summary>
      /// Mirrors the y-axis overload for the z-axis: Eq6_62 supplies the utilization and the
      /// actions, and k_zy and k_zz are the factors shown.
      /// </summary>
      internal static void SetEquationToPdf(this ST1321_BendingAndCompressionZAxis model, Document document, LoadCombination LoadCombination)
      {
         if (model.IsProneToBuckling)
         {
            // Same field order as the y-axis overload, N_Ed, then M_y,Ed, then M_z,Ed, but read
            // from Eq6_62CombinedUtilization.
            var locationString = "N_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.Section6_3_3.Eq6_62CombinedUtilization.NEd) 
               + ", M_{y,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_3.Eq6_62CombinedUtilization.MyEd)
               + ", M_{z,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_3.Eq6_62CombinedUtilization.MzEd)
               + ", " + model.GetLocationString(LoadCombination);

            var equationString_Utilization = model.Section6_3_3.Eq6_62CombinedUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            var equationString_Kzy = "k_{zy} = " + model.Section6_3_3.Eq6_62CombinedUtilization.kzy.ToString("N3");
            var equationString_Kzz = "k_{zz} = " + model.Section6_3_3.Eq6_62CombinedUtilization.kzz.ToString("N3");

            var image_Kzy = new EquationImage(equationString_Kzy);
            var image_Kzz = new EquationImage(equationString_Kzz);
            var image_Utilization = new EquationImage(equationString_Utilization);

            double[] widths = new double[3] { 3, 4, 10 };
            var equationTable = TableFactory.SetupStandardDesignEquationTable(widths);
            equationTable.AddTableRowWithImages(image_Kzy, image_Kzz, image_Utilization, null);

            document.LastSection
               .AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle)
               .Format.KeepWithNext = true;

            var locationParagraph = new CustomParagraph(locationString).Paragraph;
            locationParagraph.Format.KeepWithNext = true;
            document.LastSection.Add(locationParagraph);

            document.LastSection.Add(equationTable);
         }
         else
         {
            var reason = model.Message;

            document.LastSection.AddParagraph().AddFormattedText(model.Description, MigraDocCore.DocumentObjectModel.TextFormat.Italic);
            document.LastSection.Add(new CustomParagraph(reason).Paragraph);
         }
      }

      /// <summary>
      /// Writes the general method applied to combined flexural and lateral-torsional buckling. The
      /// layout is close to ST1202_LTBGeneral but uses a five-column table and shows chi_op as
      /// min(chi, chi_LT).
      /// </summary>
      internal static void SetEquationToPdf(this ST1330_LB_LTBGeneral model, Document document, LoadCombination LoadCombination)
      {
         if (model.IsProneToLTB)
         {
            // The model builds the location line from the load combination and the position, force
            // and moment converters.
            var locationString = model.GetSectionalForceLocationString(LoadCombination, _unitService.XAxesConverter, _unitService.ForceConverter, _unitService.BendingMomentConverter);

            var equationString_Utilization = model.Section6_3_4.Eq6_3_4_GMUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            var equationString_LambdaOp = model.Section6_3_4.Eq6_64.GetEquationLatexStringWithResults();
            // Despite the variable names, equationString_Mcr holds chi_op from Section6_3_4.Chi
            // (rounded to two places), equationString_ChiLT holds alpha_ult,k and
            // equationString_ChiOp holds alpha_cr,op.
            var equationString_Mcr = "\\chi_{op} = min(\\chi, \\chi_{LT}) = " + Math.Round(model.Section6_3_4.Chi, 2).ToString();
            var equationString_ChiLT = "\\alpha_{ult,k} = " + model.Section6_3_4.Eq6_64.AlphaUltk.ToString("N2");
            var equationString_ChiOp = "\\alpha_{cr,op} = " + model.Section6_3_4.Eq6_64.AlphaCrOp.ToString("N2");

            var equationImage_Eq6X64 = new EquationImage(equationString_LambdaOp);
            var equationImage_Eq6_3_4_GMUtilization = new EquationImage(equationString_Utilization);
            var equationImage_Chi_op = new EquationImage(equationString_Mcr);
            var equationImage_Alpha_Ult_k = new EquationImage(equationString_ChiLT);
            var equationImage_Alpha_Cr_Op = new EquationImage(equationString_ChiOp);

            // Five columns of widths 3, 3, 3, 3 and 5, while each row call passes four images.
            double[] widths = new double[5] { 3, 3, 3, 3, 5 };
            var equationTable = TableFactory.SetupStandardDesignEquationTable(widths);
            var row1 = equationTable.AddTableRowWithImages(equationImage_Eq6X64, null, null, equationImage_Eq6_3_4_GMUtilization);
            // MergeRight = 2 makes the Eq6_64 cell span the first three columns, widths 3 + 3 + 3
            // = 9.
            row1.Cells[0].MergeRight = 2;
            // Second row: chi_op, an empty position, alpha_ult,k and alpha_cr,op.
            equationTable.AddTableRowWithImages(equationImage_Chi_op, null, equationImage_Alpha_Ult_k, equationImage_Alpha_Cr_Op);

            document.LastSection
               .AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle)
               .Format.KeepWithNext = true;

            var locationParagraph = new CustomParagraph(locationString).Paragraph;
            locationParagraph.Format.KeepWithNext = true;
            document.LastSection.Add(locationParagraph);

            document.LastSection.Add(equationTable);
         }
         else
         {
            var reason = model.GetMessage();

            document.LastSection.AddParagraph().AddFormattedText(model.Description, MigraDocCore.DocumentObjectModel.TextFormat.Italic);
            document.LastSection.Add(new CustomParagraph(reason).Paragraph);
         }
      }
      #endregion // BendingAndCompression

      #region Buckling

      /// <summary>
      /// Writes the flexural buckling check. Both tables are created before the branch, but they
      /// are filled and added only when the member is prone to buckling. Otherwise the heading is
      /// followed only by the model's message.
      /// </summary>
      internal static void SetEquationToPdf(this ST_BucklingBase model, Document document, LoadCombination LoadCombination)
      {
         // checkString is set in both branches: it holds N_Ed and the location when prone, or the
         // explanatory message when not. The same paragraph code below writes it either way.
         string checkString;
         var widths = new double[3] { 5, 7, 5 };
         var equationTable = TableFactory.SetupStandardDesignEquationTable(widths);

         // A second three-column table of equal widths 3, 3, 3 holds N_cr, the buckling length L_s
         // and chi, separate from the resistance/utilization table.
         var compressionTable = TableFactory.SetupStandardDesignEquationTable(new double[3] { 3, 3, 3 });

         if (model.IsProneToBuckling)
         {
            checkString = "N_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.BeamSection.SectionalForce.NEd) + ", "
               + model.GetLocationString(LoadCombination);

            var equationString_Utilization = model.Section6_3_1.Eq6_46_BucklingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            var equationString_NbRd = model.Section6_3_1.Eq_NbRd.GetEquationLatexStringWithResults(_unitService.ForceConverter);
            var equationString_Ncr = "N_{cr} = " + _unitService.ForceConverter.GetDisplayString(model.Ncr);
            // The buckling length is formatted with the XAxesConverter, the same converter used
            // elsewhere for positions along the member.
            var equationString_Ls = "L_{s} = " + _unitService.XAxesConverter.GetDisplayString(model.Ls);
            // chi starts as an empty string and is filled only when Eq_NbRd is an Eq6_48_NbRd or
            // an Eq6_47_NbRd; for any other type it stays empty. Both types print chi with "N3",
            // so 0.8234 becomes "\chi = 0.823".
            string equationString_Chi = "";
            if (model.Section6_3_1.Eq_NbRd is Eq6_48_NbRd eq48) equationString_Chi = "\\chi = " + eq48.Chi.ToString("N3");
            else if (model.Section6_3_1.Eq_NbRd is Eq6_47_NbRd chimax) equationString_Chi = "\\chi = " + chimax.Chi.ToString("N3");

            var equationImage_NbRd = new EquationImage(equationString_NbRd);
            var equationImage_Utilization = new EquationImage(equationString_Utilization);
            var equationImage_Ncr = new EquationImage(equationString_Ncr);
            var equationImage_Ls = new EquationImage(equationString_Ls);
            var equationImage_Chi = new EquationImage(equationString_Chi);

            equationTable.AddTableRowWithImages(equationImage_NbRd, null, equationImage_Utilization);

            compressionTable.AddTableRowWithImages(equationImage_Ncr, equationImage_Ls, equationImage_Chi);
         }
         else
         {
            // GetMessage gets the force converter, so any forces in the explanation are shown in
            // the same unit as N_Ed elsewhere.
            checkString = model.GetMessage(_unitService.ForceConverter);
         }
         
         document.LastSection
            .AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle)
            .Format.KeepWithNext = true;

         var locationParagraph = new CustomParagraph(checkString).Paragraph;
         locationParagraph.Format.KeepWithNext = true;
         document.LastSection.Add(locationParagraph);

         // IsProneToBuckling is read again here because the heading and the check paragraph above
         // are written in both cases; only the prone case has tables to add, and they are added in
         // order after the paragraph.
         if (model.IsProneToBuckling == true)
         {
            document.LastSection.Add(equationTable);
            document.LastSection.Add(compressionTable);
         }
      }

      /// <summary>
      /// Writes the torsional buckling check using Section6_3_1_4. Unlike flexural buckling, it
      /// uses a single table with a second row for N_cr,T and chi_T, and adds the table only when
      /// the member is prone to buckling.
      /// </summary>
      internal static void SetEquationToPdf(this ST_TorsionalBucklingBase model, Document document, LoadCombination LoadCombination)
      {
         var widths = new double[3] { 5, 7, 5 };
         var equationTable = TableFactory.SetupStandardDesignEquationTable(widths);

         string checkString;

         if (model.IsProneToBuckling == true)
         {
            checkString = "N_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.BeamSection.SectionalForce.NEd)
               + ", " + model.GetLocationString(LoadCombination);

            var equationString_Utilization = model.Section6_3_1_4.Eq6_46_BucklingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            var equationString_NbRd = model.Section6_3_1_4.Eq_NbRd.GetEquationLatexStringWithResults(_unitService.ForceConverter);
            var equationString_NcrT = "N_{cr,T} = " + _unitService.ForceConverter.GetDisplayString(model.Ncr_T);
            // chi_T starts empty and is filled from whichever of the two resistance equation types
            // Eq_NbRd turns out to be, with three decimals.
            string equationString_ChiT = "";
            if (model.Section6_3_1_4.Eq_NbRd is Eq6_48_NbRd eq48) equationString_ChiT = "\\chi_{T} = " + eq48.Chi.ToString("N3");
            else if (model.Section6_3_1_4.Eq_NbRd is Eq6_47_NbRd chimax) equationString_ChiT = "\\chi_{T} = " + chimax.Chi.ToString("N3");

            var equationImage_NbRd = new EquationImage(equationString_NbRd);
            var equationImage_Utilization = new EquationImage(equationString_Utilization);
            var equationImage_NcrT = new EquationImage(equationString_NcrT);
            var equationImage_ChiT = new EquationImage(equationString_ChiT);


            // First row: buckling resistance, an empty middle position, utilization; second row:
            // N_cr,T, chi_T and an empty last position.
            equationTable.AddTableRowWithImages(equationImage_NbRd, null, equationImage_Utilization);
            equationTable.AddTableRowWithImages(equationImage_NcrT, equationImage_ChiT, null);
         }
         else
         {
            // When the member is not prone to buckling, the message replaces the
            // force-and-location text, and the table, though created, is never added.
            checkString = model.GetMessage(_unitService.ForceConverter);
         }

         document.LastSection
            .AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle)
            .Format.KeepWithNext = true;

         // The check paragraph keeps KeepWithNext in both branches, so in the non-prone case it is
         // tied to whatever the caller adds next.
         var locationParagraph = new CustomParagraph(checkString).Paragraph;
         locationParagraph.Format.KeepWithNext = true;
         document.LastSection.Add(locationParagraph);

         if (model.IsProneToBuckling == true)
            document.LastSection.Add(equationTable);
      }
      #endregion // Buckling
   }
}
