/*
 * Collects everything one generated report needs. The constructor fixes the output path, the
 * license and watermark text, the data points, the beam properties and the design-code settings.
 * Header, table-row lists, images, display flags and design results are set afterwards through
 * properties. Reference-typed properties without an initializer stay null until assigned, so
 * readers must not assume every list exists. DocumentHeader holds the user name, a title, a
 * description, an image and a three-by-three grid of header texts. ImageDataRow pairs a row title
 * with a list of image data.
 */
using DaldaVo.Documentation.Library.Documentation.Models.InputModels.Beam;
using DaldaVo.Documentation.Library.Documentation.Models.InputModels.CharacteristicReaction;
using DaldaVo.Documentation.Library.Documentation.Models.InputModels.Results;
using DaldaVo.Documentation.Library.Documentation.Models.InputModels.SectionProperties;
using System.Drawing;
using System.Windows.Controls;
using DaldaVo.Documentation.Library.Documentation.Service;
using DaldaVo.Documentation.Library.Documentation.Models.InputModels;
using BelveZa.Timber.Library.Enums;

namespace DaldaVo.Documentation.Library.Documentation.Models
{
    public class DocumentationInput
    {
        public DocumentationInput(
            string fileNamePath,
            string licensType,
            IEnumerable<DataPointModel> dataPoints,
            BeamPropertiesModel beamProperties,
            DesignCodeSettings designCodeSettings,
            bool showWaterMark = false,
            string waterMarkText = ""
            )
        {
            // Drops the extension and rejoins the directory with a backslash, e.g.
            // "C:\reports\beam.pdf" becomes "C:\reports\beam". For a bare name such as "beam.pdf",
            // GetDirectoryName returns an empty string, so the result is "\beam".
            FileNameFullPath = System.IO.Path.GetDirectoryName(fileNamePath) + "\\" + System.IO.Path.GetFileNameWithoutExtension(fileNamePath);
            // Suffixes the given type, e.g. "Pro" becomes "Pro License".
            LicenseTypeText = licensType + " License";
            this.ShowWaterMark = showWaterMark;
            this.WaterMarkText = waterMarkText;
            // ToList enumerates the sequence once and keeps its own list, so later changes to the
            // source sequence do not show here. A null sequence throws.
            this.DataPoint = dataPoints.ToList();
            BeamProperties = beamProperties;
            this.DesignCodeSettings = designCodeSettings;
        }

        public string FileNameFullPath { get; }
        public string LicenseTypeText { get; set; }
        public DocumentHeader Header { set; get; }
        public string ProgramNameVersionText { set; get; }
        public Bitmap? ValnenexLogo { get; set; }
        /// <summary>
        /// Each input gets its own PDFUnitService unless a caller replaces it.
        /// </summary>
        public PDFUnitService PDFUnitService { get; set; } = new PDFUnitService();
        public BeamPropertiesModel BeamProperties { get; }
        public List<SectionPropertiesTableRowModel> SectionProperties { set; get; }
        public List<SupportTableRowModel> Supports { set; get; }
        public List<SpringSupportTableRowModel> SpringSupports { set; get; }
        public List<PointLoadTableRowModel> PointLoads { set; get; }
        public List<NormalPointLoadTableRowModel> NormalPointLoads { set; get; }
        public List<DistributedLoadTableRowModel> DistributedLoads { set; get; }
        public List<LoadTableRowModel> Loads { set; get; }
        public List<ResultsTableRowModel> Results { set; get; }
        public List<CharacteristicReactionTableRowModel> CharacteristicReactions { set; get; }
        /// <summary>
        /// Each WPF Panel is paired with a string, kept as an unnamed tuple.
        /// </summary>
        public List<(string, Panel)> LoadCaseImages { get; set; }
        public List<LoadCombinationImageModel> LoadCombinationImages { get; set; }
        public bool ShowDetailedLoadCombinationInfo { get; set; }
        public bool ShowSimpleLoadCombinationInfo { get; set; }
        public bool ShowCalculationDetailsULS { get; set; }
        public bool ShowCalculationDetailsSLS { get; set; }
        public bool ShowCalculationDetailsALS { get; set; }
        public bool ShowCalculationDetailsFire { get; set; }
        public List<LoadCombinationModel> LoadCombinationResults { get; set; }
        public List<LoadCaseAndFactorModel> LoadCaseAndFactors { get; set; }
        public string? ImperfectionText { get; set; }
        public List<SectionalForceResultModel> SectionalForceResults { get; set; }
        public List<DataPointModel> DataPoint { get; set; }
        /// <summary>
        /// Starts as an empty list, unlike the other lists, so it can be appended to without first
        /// being assigned.
        /// </summary>
        public List<(string, string)> ConcreteBucklingSettings { get; set; } = new();
        public DesignCodeSettings DesignCodeSettings { get; }
        public double? FireTime { get; set; }
        /// <summary>
        /// These defaults match the constructor's optional parameters, which overwrite them anyway.
        /// </summary>
        public bool ShowWaterMark { get; set; } = false;
        public string WaterMarkText { get; set; } = "";
        public ServiceClass ServiceClass { get; set; }
        /// <summary>
        /// Holds one results object, for example ConcreteDesignEquationsResults,
        /// SteelDesignEquationsResults or TimberDesignEquationsResults; readers must check which
        /// type it is before using its material-specific members.
        /// </summary>
        public IDesignEquationsResults DesignEquationsResults { get; set; }
        public EvmeLia.Migradoc.Library.Models.ImageData SectionImage { get; set; }
        public EvmeLia.Migradoc.Library.Models.ImageData FireSectionImage { get; set; }
        public string StrongLAPText { get; set; }
        public string WeakLAPText { get; set; }
        public EvmeLia.Migradoc.Library.Models.ImageData StrongLAPImage { get; set; }
        public EvmeLia.Migradoc.Library.Models.ImageData WeakLAPImage { get; set; }
        public List<(string Restraint, string Status)> RestraintText { get; set; }
        public EvmeLia.Migradoc.Library.Models.ImageData RestraintImage { get; set; }
        public bool IsStableDueToSecondOrderEffects { get; set; }
    }

    /// <summary>
    /// Nine header slots form a grid of top, middle and bottom rows by left, center and right. By
    /// default, top center holds "[title]", top right holds "[date]" and bottom right holds
    /// "[name]", while every other slot and the description are empty strings. The title defaults
    /// to a fixed text and the image to null.
    /// </summary>
    public class DocumentHeader
    {
        private Bitmap? _headerImage;
        private string _documentTitle = "DaldaVo Documentation";
        private string _description = "";
        private string _headerTopLeft = "";
        private string _headerMiddleLeft = "";
        private string _headerBottomLeft = "";
        private string _headerTopCenter = "[title]";
        private string _headerMiddleCenter = "";
        private string _headerBottomCenter = "";
        private string _headerTopRight = "[date]";
        private string _headerMiddleRight = "";
        private string _headerBottomRight = "[name]";

        /// <summary>
        /// The user name can only be given here; it has no setter.
        /// </summary>
        public DocumentHeader(string userName)
        {
            UserName = userName;
        }

        public string DocumentTitle
        {
            get { return _documentTitle; }
            set { _documentTitle = value; }
        }
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        public Bitmap? HeaderImage
        {
            get { return _headerImage; }
            set { _headerImage = value; }
        }
        public string HeaderTopLeft
        {
            get { return _headerTopLeft; }
            set { _headerTopLeft = value; }
        }
        public string HeaderMiddleLeft
        {
            get { return _headerMiddleLeft; }
            set { _headerMiddleLeft = value; }
        }
        public string HeaderBottomLeft
        {
            get { return _headerBottomLeft; }
            set { _headerBottomLeft = value; }
        }
        public string HeaderTopCenter
        {
            get { return _headerTopCenter; }
            set { _headerTopCenter = value; }
        }
        public string HeaderMiddleCenter
        {
            get { return _headerMiddleCenter; }
            set { _headerMiddleCenter = value; }
        }
        public string HeaderBottomCenter
        {
            get { return _headerBottomCenter; }
            set { _headerBottomCenter = value; }
        }
        public string HeaderTopRight
        {
            get { return _headerTopRight; }
            set { _headerTopRight = value; }
        }
        public string HeaderMiddleRight
        {
            get { return _headerMiddleRight; }
            set { _headerMiddleRight = value; }
        }
        public string HeaderBottomRight
        {
            get { return _headerBottomRight; }
            set { _headerBottomRight = value; }
        }
        public string UserName { get; }     
    }

    /// <summary>
    /// A titled row of image data. The title can be changed later, while the list reference cannot.
    /// </summary>
    internal class ImageDataRow
    {
        public ImageDataRow(
            string rowTitle,
            List<EvmeLia.Migradoc.Library.Models.ImageData> imageDatas)
        {
            RowTitle = rowTitle;
            ImageDatas = imageDatas;
        }
        internal string RowTitle { get; set; }
        internal List<EvmeLia.Migradoc.Library.Models.ImageData> ImageDatas { get; }
    }
}
