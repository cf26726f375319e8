using System.Drawing;
using System.Runtime.CompilerServices;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.Settings;

namespace DaldaVo.DesktopUI.Windows.ExportSettings;

/// <summary>
/// The report settings being edited: a copy of the documentation settings and the choices of what
/// the report contains. UpdateModel writes the copy back into Model; every change raises
/// PropertiesChangedEvent, which the window records for undo.
/// </summary>
public class DocumentationSettingsViewModel : ICloneable
{
    private string _documentTitle = string.Empty;
    private string _description = string.Empty;
    private List<DataPoint> _dataPoints = [];
    private Bitmap? _headerImage;
    private string _headerTopLeft = string.Empty;
    private string _headerTopCenter = string.Empty;
    private string _headerTopRight = string.Empty;
    private string _headerMiddleLeft = string.Empty;
    private string _headerMiddleCenter = string.Empty;
    private string _headerMiddleRight = string.Empty;
    private string _headerBottomLeft = string.Empty;
    private string _headerBottomCenter = string.Empty;
    private string _headerBottomRight = string.Empty;
    private bool _showCaracteristicReactions;
    private bool _showDetailedLoadCombinationInfo;
    private bool _showCalculationDetailsULS = true;
    private bool _showCalculationDetailsSLS = true;
    private bool _showCalculationDetailsALS = true;
    private bool _showCalculationDetailsFire = true;
    private bool _pdfOutput = true;
    private bool _isIncludeInput = true;
    private bool _isIncludeCrossGraph = true;
    private bool _isIncludeResult = true;
    private bool _isIncludeTemperatureGraph = true;
    private bool _isIncludeSectionBehaviour = true;
    private bool _includeMaterialmatrix = true;
    private bool _includePreFire = true;

    public DocumentationSettingsViewModel() : this(new DocumentationSettings()) { }

    public DocumentationSettingsViewModel(DocumentationSettings model)
    {
        Model = model;
        _documentTitle = model.DocumentTitle;
        _description = model.Description;
        _dataPoints = model.DataPoints.Select(item => new DataPoint(item.Location)).ToList();
        _headerImage = model.HeaderImage;
        _headerTopLeft = model.HeaderTopLeft;
        _headerTopCenter = model.HeaderTopCenter;
        _headerTopRight = model.HeaderTopRight;
        _headerMiddleLeft = model.HeaderMiddleLeft;
        _headerMiddleCenter = model.HeaderMiddleCenter;
        _headerMiddleRight = model.HeaderMiddleRight;
        _headerBottomLeft = model.HeaderBottomLeft;
        _headerBottomCenter = model.HeaderBottomCenter;
        _headerBottomRight = model.HeaderBottomRight;
        _showCaracteristicReactions = model.ShowCaracteristicReactions;
        _showDetailedLoadCombinationInfo = model.ShowDetailedLoadCombinationInfo;
        _showCalculationDetailsULS = model.ShowCalculationDetailsULS;
        _showCalculationDetailsSLS = model.ShowCalculationDetailsSLS;
        _showCalculationDetailsALS = model.ShowCalculationDetailsALS;
        _showCalculationDetailsFire = model.ShowCalculationDetailsFire;
    }

    /// <summary>
    /// A copy of another view model, edits not yet written back included; it writes back into
    /// the same Model.
    /// </summary>
    public DocumentationSettingsViewModel(DocumentationSettingsViewModel other) : this(other.GetSIValueDocumentationSettings())
    {
        Model = other.Model;
        _pdfOutput = other._pdfOutput;
        _isIncludeInput = other._isIncludeInput;
        _isIncludeCrossGraph = other._isIncludeCrossGraph;
        _isIncludeResult = other._isIncludeResult;
        _isIncludeTemperatureGraph = other._isIncludeTemperatureGraph;
        _isIncludeSectionBehaviour = other._isIncludeSectionBehaviour;
        _includeMaterialmatrix = other._includeMaterialmatrix;
        _includePreFire = other._includePreFire;
    }

    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    public DocumentationSettings Model { get; set; }

    public string DocumentTitle { get => _documentTitle; set => Set(ref _documentTitle, value); }
    public string Description { get => _description; set => Set(ref _description, value); }
    public List<DataPoint> DataPoints { get => _dataPoints; set => Set(ref _dataPoints, value); }
    public Bitmap? HeaderImage { get => _headerImage; set => Set(ref _headerImage, value); }
    public string HeaderTopLeft { get => _headerTopLeft; set => Set(ref _headerTopLeft, value); }
    public string HeaderTopCenter { get => _headerTopCenter; set => Set(ref _headerTopCenter, value); }
    public string HeaderTopRight { get => _headerTopRight; set => Set(ref _headerTopRight, value); }
    public string HeaderMiddleLeft { get => _headerMiddleLeft; set => Set(ref _headerMiddleLeft, value); }
    public string HeaderMiddleCenter { get => _headerMiddleCenter; set => Set(ref _headerMiddleCenter, value); }
    public string HeaderMiddleRight { get => _headerMiddleRight; set => Set(ref _headerMiddleRight, value); }
    public string HeaderBottomLeft { get => _headerBottomLeft; set => Set(ref _headerBottomLeft, value); }
    public string HeaderBottomCenter { get => _headerBottomCenter; set => Set(ref _headerBottomCenter, value); }
    public string HeaderBottomRight { get => _headerBottomRight; set => Set(ref _headerBottomRight, value); }
    public bool ShowCaracteristicReactions { get => _showCaracteristicReactions; set => Set(ref _showCaracteristicReactions, value); }
    public bool ShowDetailedLoadCombinationInfo { get => _showDetailedLoadCombinationInfo; set => Set(ref _showDetailedLoadCombinationInfo, value); }
    public bool ShowCalculationDetailsULS { get => _showCalculationDetailsULS; set => Set(ref _showCalculationDetailsULS, value); }
    public bool ShowCalculationDetailsSLS { get => _showCalculationDetailsSLS; set => Set(ref _showCalculationDetailsSLS, value); }
    public bool ShowCalculationDetailsALS { get => _showCalculationDetailsALS; set => Set(ref _showCalculationDetailsALS, value); }
    public bool ShowCalculationDetailsFire { get => _showCalculationDetailsFire; set => Set(ref _showCalculationDetailsFire, value); }

    /// <summary>
    /// A PDF report when true, else a Rich Text Format one.
    /// </summary>
    public bool PDFOutput { get => _pdfOutput; set => Set(ref _pdfOutput, value); }
    public string OutputType => PDFOutput ? "PDF" : "RTF";
    public bool IsIncludeInput { get => _isIncludeInput; set => Set(ref _isIncludeInput, value); }
    public bool IsIncludeCrossGraph { get => _isIncludeCrossGraph; set => Set(ref _isIncludeCrossGraph, value); }
    public bool IsIncludeResult { get => _isIncludeResult; set => Set(ref _isIncludeResult, value); }
    public bool IsIncludeTemperatureGraph { get => _isIncludeTemperatureGraph; set => Set(ref _isIncludeTemperatureGraph, value); }
    public bool IsIncludeSectionBehaviour { get => _isIncludeSectionBehaviour; set => Set(ref _isIncludeSectionBehaviour, value); }
    public bool IncludeMaterialmatrix { get => _includeMaterialmatrix; set => Set(ref _includeMaterialmatrix, value); }
    public bool IncludePreFire { get => _includePreFire; set => Set(ref _includePreFire, value); }

    /// <summary>
    /// New documentation settings with the edited values; Model is left as it is.
    /// </summary>
    public DocumentationSettings GetSIValueDocumentationSettings()
    {
        DocumentationSettings settings = new();
        WriteTo(settings);
        return settings;
    }

    public void UpdateModel() => WriteTo(Model);

    public object Clone() => new DocumentationSettingsViewModel(this);

    private void WriteTo(DocumentationSettings settings)
    {
        settings.DocumentTitle = DocumentTitle;
        settings.Description = Description;
        settings.DataPoints = new PropertyChangedCollection<DataPoint>(DataPoints.Select(item => new DataPoint(item.Location)));
        settings.HeaderImage = HeaderImage;
        settings.HeaderTopLeft = HeaderTopLeft;
        settings.HeaderTopCenter = HeaderTopCenter;
        settings.HeaderTopRight = HeaderTopRight;
        settings.HeaderMiddleLeft = HeaderMiddleLeft;
        settings.HeaderMiddleCenter = HeaderMiddleCenter;
        settings.HeaderMiddleRight = HeaderMiddleRight;
        settings.HeaderBottomLeft = HeaderBottomLeft;
        settings.HeaderBottomCenter = HeaderBottomCenter;
        settings.HeaderBottomRight = HeaderBottomRight;
        settings.ShowCaracteristicReactions = ShowCaracteristicReactions;
        settings.ShowDetailedLoadCombinationInfo = ShowDetailedLoadCombinationInfo;
        settings.ShowCalculationDetailsULS = ShowCalculationDetailsULS;
        settings.ShowCalculationDetailsSLS = ShowCalculationDetailsSLS;
        settings.ShowCalculationDetailsALS = ShowCalculationDetailsALS;
        settings.ShowCalculationDetailsFire = ShowCalculationDetailsFire;
    }

    private void Set<T>(ref T field, T value, [CallerMemberName] string? propertyName = null)
    {
        if (EqualityComparer<T>.Default.Equals(field, value)) return;
        field = value;
        PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }
}
