/*
 * Builds a PDF report from a DocumentationInput that the generator keeps for its whole lifetime.
 * CreatePDF and CreatePDF_API both create a document and add the header, then the footer, then the
 * body. They then write the result to input.FileNameFullPath with the input's watermark text. Only
 * CreatePDF opens the file afterwards and turns an IOException into a message box. The body is
 * appended to the document's last section in this order: title, description, input tables with
 * load case images, optional load combination results, then optional design checks.
 */
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using DaldaVo.Documentation.Library.Documentation.Content.DesignCheck;
using DaldaVo.Documentation.Library.Documentation.Content.Image;
using DaldaVo.Documentation.Library.Documentation.Content.InputTables;
using DaldaVo.Documentation.Library.Documentation.Content.LoadCombinationResultTables;
using DaldaVo.Documentation.Library.Documentation.Helpers;
using DaldaVo.Documentation.Library.Documentation.Models;
using EvmeLia.Migradoc.Standard.Library.Extensions;
using EvmeLia.Migradoc.Standard.Library.Factories;
using EvmeLia.Migradoc.Standard.Library.Models;
using System.IO;
using System.Windows;

namespace DaldaVo.Documentation.Library.Documentation
{
    public partial class DocumentationGenerator
    {
        /// <summary>
        /// Each helper is created once per generator and reused by every section. The image
        /// generator supplies both load case images and load combination images.
        /// </summary>
        private readonly InputTablesGenerator _inputTablesGenerator = new InputTablesGenerator();
        private readonly BigTableHelpers _bigTableHelpers = new BigTableHelpers();
        private readonly LoadCombinationResultTablesGenerator _loadCombinationResultTablesGenerator = new LoadCombinationResultTablesGenerator();
        private readonly ImageGenerator _loadCaseImageGenerator = new ImageGenerator();

        public DocumentationGenerator(DocumentationInput input)
        {
            this.input = input;
        }

        /// <summary>
        /// Set only by the constructor and read by every content step, so all sections describe the
        /// same input.
        /// </summary>
        private DocumentationInput input { get; }

        public void CreatePDF()
        {
            try
            {
                Document document = DocumentFactory.GetDocument();

                SetHeader(document);
                SetFooter(document);
                CreateContent(document);

                // Writes the file and then opens it, because openPdf defaults to true.
                CreateAndOpenPdf(document, input.FileNameFullPath);


            }
            catch (IOException ex)
            {
                // Only an IOException is reported to the user here. Any other exception still
                // reaches the caller.
                MessageBox.Show(ex.Message, "An error occoured");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs the same steps as CreatePDF, but it never opens the file and lets every exception
        /// propagate, so a caller without a UI handles failures itself.
        /// </summary>
        public void CreatePDF_API()
        {
            try
            {
                Document document = DocumentFactory.GetDocument();

                SetHeader(document);
                SetFooter(document);
                CreateContent(document);

                CreateAndOpenPdf(document, input.FileNameFullPath, false);

            }
            catch
            {

                throw;
            }
        }

        /// <summary>
        /// The watermark text stays empty unless ShowWaterMark is set. The file is opened only when
        /// openPdf is true and CreatePdf returned a file, because the null-conditional call skips a
        /// null result.
        /// </summary>
        private void CreateAndOpenPdf(Document document, string fileName, bool openPdf = true)
        {
            string waterMarkText = "";
            if (input.ShowWaterMark) waterMarkText = input.WaterMarkText;

            var pdfFile = document.CreatePdf(fileName, waterMarkText);

            if (openPdf) pdfFile?.OpenPdf();
        }

        private void SetHeader(Document document)
        {
            new Header
            {
                HeaderImage = input.Header.HeaderImage,
                DocumentTitle = input.Header.DocumentTitle,
                UserName = input.Header.UserName,

                HeaderTopLeft = input.Header.HeaderTopLeft,
                HeaderMiddleLeft = input.Header.HeaderMiddleLeft,
                HeaderBottomLeft = input.Header.HeaderBottomLeft,

                HeaderTopCenter = input.Header.HeaderTopCenter,
                HeaderMiddleCenter = input.Header.HeaderMiddleCenter,
                HeaderBottomCenter = input.Header.HeaderBottomCenter,

                HeaderTopRight = input.Header.HeaderTopRight,
                HeaderMiddleRight = input.Header.HeaderMiddleRight,
                HeaderBottomRight = input.Header.HeaderBottomRight,
            }.AddToDocument(document);
        }

        private void SetFooter(Document document)
        {
            new Footer
            {
                PolyLogo = input.ValnenexLogo,
                LicenseTypeText = input.LicenseTypeText,
                ProgramNameVersionText = input.ProgramNameVersionText
            }.AddToDocument(document);
        }

        /// <summary>
        /// The order of steps matters because each step appends to the document's last section;
        /// moving a step moves its content in the report.
        /// </summary>
        private void CreateContent(Document document)
        {
            Paragraph title = document.LastSection.AddParagraphNotEmpty(input.Header.DocumentTitle, StyleNames.Heading1);
            // KeepWithNext keeps the title on the same page as the paragraph after it. The null
            // check covers the case where AddParagraphNotEmpty adds nothing.
            if (title != null) title.Format.KeepWithNext = true;

            Paragraph description = document.LastSection.AddParagraphNotEmpty(input.Header.Description, StyleNames.Normal);
            if (description != null) description.Format.KeepWithNext = true;

            List<TableData> tables = _inputTablesGenerator.GetInputTables(input);
            List<ImageDataRow> loadCaseImages = _loadCaseImageGenerator.GetAllLoadCaseImages(input);

            // Merges the input tables and load case images into combined tables. The load
            // combination sections call the same helper with false, 7.1 and 10.1 instead of true,
            // 8.1 and 8.1.
            List<Table> bigTables = _bigTableHelpers.GetBigTables(tables, loadCaseImages, document, input, true, 8.1, 8.1);

            document.LastSection.Add(bigTables);

            if (input.ShowDetailedLoadCombinationInfo)
            {
                AddLoadCombinationResultsSection(document);
            }

            // Design checks are added if any one of the four calculation-detail flags is set. If
            // the factory returns null for these beam properties, no design check is added.
            if (input.ShowCalculationDetailsULS || input.ShowCalculationDetailsSLS || input.ShowCalculationDetailsALS || input.ShowCalculationDetailsFire)
            {
                DesignCheckGenerator checkGenerator = DesignCheckGenerator.GetDesignCheckGenerator(input.BeamProperties, input.PDFUnitService);

                if (checkGenerator != null)
                    checkGenerator.CreateDesignCheck(input, document);
            }
        }

        /// <summary>
        /// Per-combination results are used when the list has entries. A null or empty list falls
        /// back to a single section built from sectional forces and load case factors. If either of
        /// those is null, nothing is added.
        /// </summary>
        private void AddLoadCombinationResultsSection(Document document)
        {
            if (input.LoadCombinationResults != null && input.LoadCombinationResults.Count > 0)
            {
                AddLoadCombinationSection(document);
            }
            else if (input.SectionalForceResults != null && input.LoadCaseAndFactors != null)
            {
                AddAllLoadLoadCombinationSection(document);
            }
        }

        private void AddAllLoadLoadCombinationSection(Document document)
        {
            List<TableData> tables = _loadCombinationResultTablesGenerator.GetInputTables(input);
            // Builds one section that covers all combinations together, unlike
            // AddLoadCombinationSection, which builds one per combination.
            List<ImageDataRow> loadCaseImages = _loadCaseImageGenerator.GetAllLoadCombinationImages(input, 10);
            List<Table> bigTables = _bigTableHelpers.GetBigTables(tables, loadCaseImages, document, input, false, 7.1, 10.1);

            document.LastSection.Add(bigTables);
        }

        private void AddLoadCombinationSection(Document document)
        {
            if (input.LoadCombinationResults != null)
            {
                // Adds one block of tables and images for each load combination, in list order, so
                // the report follows the order of LoadCombinationResults.
                foreach (LoadCombinationModel loadCombination in input.LoadCombinationResults)
                {
                    List<TableData> tables = _loadCombinationResultTablesGenerator.GetInputTables(input, loadCombination);
                    List<ImageDataRow> loadCaseImages = _loadCaseImageGenerator.GetAllLoadCombinationImages(input, loadCombination, 9);
                    List<Table> bigTables = _bigTableHelpers.GetBigTables(tables, loadCaseImages, document, input, false, 7.1, 10.1);

                    document.LastSection.Add(bigTables);
                }
            }
        }
    }
}
