/*
 * Writes an in-plane imperfection and stability block to the last section of a MigraDoc document.
 * The caller fills it through the chaining setters SetLoadCombination and SetEUGLICalculation,
 * then calls AddToDocument. AddToDocument validates the document and reaches
 * SetEUGLIEquationToPdf. That method picks one of four outputs from the stored Imperfection_e0: no
 * calculation, critical load factor above 10, slenderness at most 0.3, or a full table of
 * equations. Only the table case reads the critical element, the cross-section position and the
 * load combination, so those values must be set whenever the calculation can reach it.
 */
using MigraDocCore.DocumentObjectModel;
using BelveZa.Library.Models;
using BelveZa.Timber.Library.GlobalStability.Imperfections.EquivalentImperfections;
using EvmeLia.Migradoc.Library.Extensions;
using EvmeLia.Migradoc.Library.Models;
using EvmeLia.Migradoc.Standard.Library.Factories;
using GarveZa.Library;
using GarveZa.Library.Units;
using ValnenexParagraphAlignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment;
using BelveZa.Timber.Library.Models.TimberSection;
using EvmeLia.Migradoc.Standard.Library.Models;
using CustomParagraph = EvmeLia.Migradoc.Standard.Library.Models.CustomParagraph;
using BelveZa.Timber.Documentation.Library.Settings;
using BelveZa.Timber.Documentation.Library.Services;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod;


namespace BelveZa.Timber.Documentation.Library
{
    public class ImperfectionStabilityEquations
    {
        /// <summary>
        /// Each instance keeps its own reference to the shared UnitService. Its utilization
        /// converter formats the stability check equation.
        /// </summary>
        private readonly UnitService _unitService = UnitService.GetInstance();
        // --------------
        // Required values
        // --------------
        LoadCombination _loadCombination;
        /// <summary>
        /// Label of the critical element, printed in the table title. It is set together with the
        /// calculation in SetEUGLICalculation.
        /// </summary>
        private string EUGLICriticalElement;

        // --------------
        // Optional values
        // --------------  
        private double? _inPlaneCriticalCrossSectionX;
        private string GeneralMethodCriticalElement;

        // --------------
        // Equations
        // --------------
        private Imperfection_e0 _eUGLIScalingCalculation;

        /// <summary>
        /// Returns this so calls can be chained. Only the combination's Name is used, in the table
        /// title.
        /// </summary>
        public ImperfectionStabilityEquations SetLoadCombination(LoadCombination LoadCombination)
        {
            _loadCombination = LoadCombination;
            return this;
        }

        /// <summary>
        /// Stores the calculation and its title data together. inPlaneCriticalCrossSectionX may be
        /// null only when the calculation never reaches the table branch, because that branch reads
        /// .Value and would throw InvalidOperationException.
        /// </summary>
        public ImperfectionStabilityEquations SetEUGLICalculation(Imperfection_e0 eUGLICalculation, string criticalElementString, double? inPlaneCriticalCrossSectionX)
        {
            _eUGLIScalingCalculation = eUGLICalculation;
            _inPlaneCriticalCrossSectionX = inPlaneCriticalCrossSectionX;
            EUGLICriticalElement = criticalElementString;
            return this;
        }
        /// <summary>
        /// Has no required arguments; all data arrives through the setters.
        /// </summary>
        public ImperfectionStabilityEquations()
        {
        }


        /// <summary>
        /// geometryConverter formats the e0 equation, and axesConverter formats the x position in
        /// the table title.
        /// </summary>
        public void AddToDocument(Document document, IUnitConverter<Lenght> geometryConverter, IUnitConverter<Lenght> axesConverter)
        {
            CheckInput(document);

            SetStability_PdfSection(document, geometryConverter, axesConverter);
        }

        /// <summary>
        /// All output goes to LastSection, so both the document and its last section must be
        /// non-null. Otherwise this throws ArgumentNullException.
        /// </summary>
        private void CheckInput(Document document)
        {
            if (document == null) throw new ArgumentNullException(nameof(document));
            if (document.LastSection == null) throw new ArgumentNullException(nameof(document.LastSection));
        }

        private void SetStability_PdfSection(Document document, IUnitConverter<Lenght> geometryConverter, IUnitConverter<Lenght> axesConverter)
        {
            SetEUGLIEquationToPdf(document, geometryConverter, axesConverter);
        }


        /// <summary>
        /// The branches are tested in order and the first match wins. For example, AlphaCr = 12
        /// takes the second branch whatever the slenderness. AlphaCr = 8 with Lambda = 0.25 takes
        /// the third branch. AlphaCr = 8 with Lambda = 0.5 builds the full table.
        /// </summary>
        private void SetEUGLIEquationToPdf(Document document, IUnitConverter<Lenght> geometryConverter, IUnitConverter<Lenght> axesConverter)
        {
            var baseMessage = "Global and local imperfection based on first critical buckling mode.";

            if (_eUGLIScalingCalculation == null)
            {
                // No in-plane imperfections
                baseMessage += "\nNo elements are under compression - No in-plane imperfections are added";

                // The style name "Heading4" is written literally here, so changing
                // HeadingStyleSettings does not affect this heading.
                document.LastSection.AddParagraph("In-plane buckling – Imperfections for global analysis of frames (EN1993-1-1 5.3.2)", "Heading4").Format.KeepWithNext = true;
                document.LastSection.AddParagraph(baseMessage).Format.KeepWithNext = true;
            }
            else if (_eUGLIScalingCalculation.AlphaCr > 10)
            {
                // No in-plane imperfections
                baseMessage += $"\nThe in-plane critical load factor {Math.Round(_eUGLIScalingCalculation.AlphaCr, 1)}" +
                    $" is larger than 10, first order analysis is used - EN 1993-1-1 5.2.1.";

                // The message above shows AlphaCr rounded to one decimal, so 12.34 appears as
                // 12.3.
                document.LastSection.AddParagraph("In-plane buckling – Imperfections for global analysis of frames (EN1993-1-1 5.3.2)", "Heading4").Format.KeepWithNext = true;
                document.LastSection.AddParagraph(baseMessage).Format.KeepWithNext = true;
            }
            else if (_eUGLIScalingCalculation.Lambda.Lambda <= 0.3)
            {
                // No in-plane imperfections
                baseMessage += $"\nThe slenderness of the structure is below 0.2, and in-plane sway can be neglected.";
                // Unlike the first two branches, this one uses the calculation's own Description
                // as the heading.
                document.LastSection.AddParagraph(_eUGLIScalingCalculation.Description, "Heading4").Format.KeepWithNext = true;
                document.LastSection.AddParagraph(baseMessage).Format.KeepWithNext = true;
            }
            else
            {
                // In-plane and out of plane imperfections
                var equationTitleString = $"Critical cross section: {EUGLICriticalElement}, x = {axesConverter.GetDisplayString(_inPlaneCriticalCrossSectionX.Value)}, {_loadCombination.Name}";

                var latexStringE0 = _eUGLIScalingCalculation.GetEquationLatexStringWithResults(geometryConverter);
                //Lambda
                var latexStringLambda = string.Empty;
                var latexStringBetaC = string.Empty;
                var latexStringChi = string.Empty;
                // Doubled braces in the interpolated verbatim string emit single braces, giving
                // the LaTeX subscript \alpha_{ult,k}. "N2" gives two decimals with
                // culture-specific group separators.
                var latexStringAlphaUltk = $@"\alpha_{{ult,k}} = {_eUGLIScalingCalculation.AlphaUltk.ToString("N2")}";
                var latexStringAlphaCr = $@"\alpha_{{cr}} = {_eUGLIScalingCalculation.AlphaCr.ToString("N2")}";
                var latexStringStabilityCheck = _eUGLIScalingCalculation.GetStabilityCheckEquationLatexStringWithResults(_unitService.UtilizationConverter);


                // The fire subtype reads Lambda, BetaC and Chi through FireImperfection_e0. Any
                // members that type hides with new are then used instead of the base ones.
                if (_eUGLIScalingCalculation is FireImperfection_e0 fireImperfection_e0)
                {
                    latexStringLambda = fireImperfection_e0.GetLambdaEquationLatexStringWithResults();
                    latexStringBetaC = $@"\beta_{{C}} = {fireImperfection_e0.BetaC.ToString("N2")}";
                    // Chi is rounded and then printed without a format, so 0.5 shows as "0.5", not
                    // "0.50" as N2 would give.
                    latexStringChi = $@"\chi = {Math.Round(fireImperfection_e0.Chi.Chi, 2).ToString()}";
                }
                else
                {
                    latexStringLambda = _eUGLIScalingCalculation.GetLambdaEquationLatexStringWithResults();
                    latexStringBetaC = $@"\beta_{{C}} = {_eUGLIScalingCalculation.BetaC.ToString("N2")}";
                    latexStringChi = $@"\chi = {Math.Round(_eUGLIScalingCalculation.Chi.Chi, 2).ToString()}";
                }

                var imageE0 = new EquationImage(latexStringE0);
                var imageLambda = new EquationImage(latexStringLambda);
                var imageBetaC = new EquationImage(latexStringBetaC);
                var imageChi = new EquationImage(latexStringChi);
                var imageAlphaUltk = new EquationImage(latexStringAlphaUltk);
                var imageAlphaCr = new EquationImage(latexStringAlphaCr);
                var imageStabilityCheck = new EquationImage(latexStringStabilityCheck);
                // Fixed widths of 5, 3, 3 and 6, independent of any default column width passed
                // elsewhere.
                double[] columnWidths = new double[4] { 5, 3, 3, 6 };
                var table = TableFactory.SetupStandardDesignEquationTable(columnWidths);

                // An empty row whose first cell holds the title. MergeRight = 3 spans it across
                // all four columns.
                var nameRow = table.AddTableRowWithImages();
                nameRow.Cells[0].AddParagraph(equationTitleString).Format.Alignment = ValnenexParagraphAlignment.Left;
                nameRow.Cells[0].MergeRight = 3;

                // This row fills the first three columns with lambda, chi and e0. The next row
                // fills all four with beta_C, alpha_cr, alpha_ult,k and the stability check.
                var row = table.AddTableRowWithImages(imageLambda, imageChi, imageE0);
                table.AddTableRowWithImages(imageBetaC, imageAlphaCr, imageAlphaUltk, imageStabilityCheck);

                // The heading and message each keep with the next paragraph, so they stay on the
                // page with the table added after them.
                document.LastSection.AddParagraph(_eUGLIScalingCalculation.Description, "Heading4").Format.KeepWithNext = true;
                document.LastSection.AddParagraph(baseMessage).Format.KeepWithNext = true;
                document.LastSection.Add(table);

            }
        }
    }
}
