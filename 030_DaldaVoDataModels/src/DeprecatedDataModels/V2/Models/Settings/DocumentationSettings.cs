using DaldaVo.DataModels.DeprecatedDataModels.V2.JsonConverters;
using System.Drawing;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V2.Models.Settings;

/// <summary>
/// Model of the settings concerning the PDF documentation
/// </summary>
internal class DocumentationSettings
{
    /// <summary>
    /// Null until the constructor assigns it through the DataPoints setter, which also subscribes
    /// to it.
    /// </summary>
    private PropertyChangedCollection<DataPoint> _dataPoints;

    private string _documentTitle = "DaldaVo Documentation";
    private string _description = "";
    /// <summary>
    /// Null until an image is assigned.
    /// </summary>
    private Bitmap _headerImage;
    private string _headerTopLeft = "";
    private string _headerMiddleLeft = "";
    private string _headerBottomLeft = "";
    /// <summary>
    /// The bracketed defaults are stored as literal text; this class does not expand them.
    /// </summary>
    private string _headerTopCenter = "[title]";
    private string _headerMiddleCenter = "";
    private string _headerBottomCenter = "";
    private string _headerTopRight = "[date]";
    private string _headerMiddleRight = "";
    private string _headerBottomRight = "[name]";
    private bool _showCaracteristicReactions = false;
    private bool _showDetailedLoadCombinationInfo = false;

    public DocumentationSettings()
    {
        this.DataPoints = new();
    }

    /// <summary>
    /// Raised if some changes to the settings happens
    /// </summary>
    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    /// <summary>
    /// The title of the PDF document
    /// </summary>
    public string DocumentTitle
    {
        get
        {
            return _documentTitle;
        }
        set
        {
            // Strings compare by value, so assigning equal text raises no event.
            if (value == DocumentTitle)
                return;

            _documentTitle = value;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The description of the PDF document header
    /// </summary>
    public string Description
    {
        get
        {
            return _description;
        }
        set
        {
            if (value == Description)
                return;

            _description = value;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Point along the column where section utilization should be calculated instead of default values
    /// </summary>
    public PropertyChangedCollection<DataPoint> DataPoints
    {
        get
        {
            // Null is only possible before the constructor's assignment completes, because the
            // setter rejects null.
            if (_dataPoints == null)
                throw new NullReferenceException($"{nameof(DataPoints)} is not instantiated");
            return _dataPoints;
        }
        set
        {
            if (value == null)
                throw new ArgumentNullException(nameof(DataPoints));
            // Assigning the same instance returns here, so the existing subscription is not
            // doubled.
            if (value == _dataPoints)
                return;

            // Unsubscribing the old collection stops its later changes from reaching this object's
            // listeners.
            if (_dataPoints != null)
                DataPoints.PropertiesChangedEvent -= DataPoints_PropertiesChangedEvent;

            _dataPoints = value;

            // Replacing the collection raises an event, and later changes inside the new
            // collection are forwarded.
            DataPoints.PropertiesChangedEvent += DataPoints_PropertiesChangedEvent;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The image to be included in the PDFs header
    /// </summary>
    [JsonConverter(typeof(BitmapConverter))]
    public Bitmap HeaderImage
    {
        get
        {
            return _headerImage;
        }
        set
        {
            // Bitmap is compared by reference, so a different Bitmap with the same pixels still
            // raises the event.
            if (value == HeaderImage)
                return;

            _headerImage = value;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The header text in the top left corner of the PDF header
    /// </summary>
    public string HeaderTopLeft
    {
        get
        {
            return _headerTopLeft;
        }
        set
        {
            if (value == HeaderTopLeft)
                return;

            _headerTopLeft = value;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The header text in the middle left corner of the PDF header
    /// </summary>
    public string HeaderMiddleLeft
    {
        get
        {
            return _headerMiddleLeft;
        }
        set
        {
            if (value == HeaderMiddleLeft)
                return;

            _headerMiddleLeft = value;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The header text in the bottom left corner of the PDF header
    /// </summary>
    public string HeaderBottomLeft
    {
        get
        {
            return _headerBottomLeft;
        }
        set
        {
            if (value == HeaderBottomLeft)
                return;

            _headerBottomLeft = value;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The header text in the top center of the PDF header
    /// </summary>
    public string HeaderTopCenter
    {
        get
        {
            return _headerTopCenter;
        }
        set
        {
            if (value == HeaderTopCenter)
                return;

            _headerTopCenter = value;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The header text in the center of the PDF header
    /// </summary>
    public string HeaderMiddleCenter
    {
        get
        {
            return _headerMiddleCenter;
        }
        set
        {
            if (value == HeaderMiddleCenter)
                return;

            _headerMiddleCenter = value;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The header text in the bottom center of the PDF header
    /// </summary>
    public string HeaderBottomCenter
    {
        get
        {
            return _headerBottomCenter;
        }
        set
        {
            if (value == HeaderBottomCenter)
                return;

            _headerBottomCenter = value;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The header text in the top right corner of the PDF header
    /// </summary>
    public string HeaderTopRight
    {
        get
        {
            return _headerTopRight;
        }
        set
        {
            if (value == HeaderTopRight)
                return;

            _headerTopRight = value;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The header text in the middle right corner of the PDF header
    /// </summary>
    public string HeaderMiddleRight
    {
        get
        {
            return _headerMiddleRight;
        }
        set
        {
            if (value == HeaderMiddleRight)
                return;

            _headerMiddleRight = value;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The header text in the bottom right corner of the PDF header
    /// </summary>
    public string HeaderBottomRight
    {
        get
        {
            return _headerBottomRight;
        }
        set
        {
            if (value == HeaderBottomRight)
                return;

            _headerBottomRight = value;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Whether or not the PDF should include the support reactions for load combinations 
    /// </summary>
    public bool ShowCaracteristicReactions
    {
        get
        {
            return _showCaracteristicReactions;
        }
        set
        {
            if (value == ShowCaracteristicReactions)
                return;

            _showCaracteristicReactions = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Whether or not the PDF should include the load and utilization for load combinations
    /// </summary>
    public bool ShowDetailedLoadCombinationInfo
    {
        get
        {
            return _showDetailedLoadCombinationInfo;
        }
        set
        {
            if (value == ShowDetailedLoadCombinationInfo)
                return;

            _showDetailedLoadCombinationInfo = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    private void DataPoints_PropertiesChangedEvent(object? sender, EventArgs e)
    {
        // The event is forwarded with the original sender, which may be a DataPoint or the
        // collection rather than this settings object.
        PropertiesChangedEvent?.Invoke(sender, e);
    }
}
