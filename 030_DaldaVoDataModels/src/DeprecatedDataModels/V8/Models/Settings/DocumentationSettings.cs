using System.ComponentModel;
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V8.JsonConverters;
using DaldaVo.DataModels.DeprecatedDataModels.V8.Services;

namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Models.Settings;

/// <summary>
/// Report title, description, header cells, header image and plot points. Changes to any of them,
/// including changes inside DataPoints, surface through PropertiesChangedEvent.
/// </summary>
internal class DocumentationSettings
{
    private PropertyChangedCollection<DataPoint> _dataPoints;

    private string _documentTitle = "DaldaVo Documentation";
    private string _description = "";

    
    private System.Drawing.Bitmap? _headerImage;

    private string _headerTopLeft = "";
    private string _headerMiddleLeft = "";
    private string _headerBottomLeft = "";

    /// <summary>
    /// Bracketed texts such as "[title]", "[date]" and "[name]" are kept as literal strings here;
    /// any replacement happens where the header is rendered.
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
        // Assigned through the property so the change handler is attached to the collection from
        // the start.
        DataPoints = new PropertyChangedCollection<DataPoint>();
    }

    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    /// <summary>
    /// Title of the documentation.
    /// </summary>
    public string DocumentTitle
    {
        get => _documentTitle;
        set
        {
            if (value == DocumentTitle)
            {
                return;
            }

            _documentTitle = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Document description.
    /// </summary>
    public string Description
    {
        get => _description;
        set
        {
            if (value == Description)
            {
                return;
            }

            _description = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Points for the SCP-line plot in documentation.
    /// </summary>
    /// <exception cref="NullReferenceException"></exception>
    /// <exception cref="ArgumentNullException"></exception>
    public PropertyChangedCollection<DataPoint> DataPoints
    {
        get
        {
            // Only reachable if construction was bypassed, since the constructor always assigns a
            // collection.
            if (_dataPoints == null)
            {
                throw new NullReferenceException("DataPoints is not instantiated");
            }

            return _dataPoints;
        }
        set
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(DataPoints));
            }

            // Reference comparison: assigning the same instance again returns early, so the
            // handler is never attached twice.
            if (value == _dataPoints)
            {
                return;
            }


            // Detaching from the old collection keeps it from raising events on this object after
            // being replaced.
            if (_dataPoints != null)
            {
                DataPoints.PropertiesChangedEvent -= DataPoints_PropertiesChangedEvent;
            }

            _dataPoints = value;
            // Replacing the collection raises an event, and changes inside the collection are
            // forwarded.
            DataPoints.PropertiesChangedEvent += DataPoints_PropertiesChangedEvent;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The header image, can be null.
    /// </summary>
    [JsonConverter(typeof(BitmapConverter))]
    public System.Drawing.Bitmap? HeaderImage
    {
        get => _headerImage;
        set
        {
            // Reference comparison on the bitmap, so a different instance with identical pixels
            // still counts as a change.
            if (value == HeaderImage)
            {
                return;
            }

            _headerImage = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Top left portion of the header.
    /// </summary>
    public string HeaderTopLeft
    {
        get => _headerTopLeft;
        set
        {
            if (value == HeaderTopLeft)
            {
                return;
            }

            _headerTopLeft = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Middle left portion of the header.
    /// </summary>
    public string HeaderMiddleLeft
    {
        get => _headerMiddleLeft;
        set
        {
            if (value == HeaderMiddleLeft)
            {
                return;
            }

            _headerMiddleLeft = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Bottom left portion of the header.
    /// </summary>
    public string HeaderBottomLeft
    {
        get => _headerBottomLeft;
        set
        {
            if (value == HeaderBottomLeft)
            {
                return;
            }

            _headerBottomLeft = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }
    
    /// <summary>
    /// Top center portion of the header.
    /// </summary>
    public string HeaderTopCenter
    {
        get => _headerTopCenter;
        set
        {
            if (value == HeaderTopCenter)
            {
                return;
            }

            _headerTopCenter = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Middle center portion of the header.
    /// </summary>
    public string HeaderMiddleCenter
    {
        get => _headerMiddleCenter;
        set
        {
            if (value == HeaderMiddleCenter)
            {
                return;
            }

            _headerMiddleCenter = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Bottom center portion of the header.
    /// </summary>
    public string HeaderBottomCenter
    {
        get => _headerBottomCenter;
        set
        {
            if (value == HeaderBottomCenter)
            {
                return;
            }

            _headerBottomCenter = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }
    
    /// <summary>
    /// Top right portion of the header.
    /// </summary>
    public string HeaderTopRight
    {
        get => _headerTopRight;
        set
        {
            if (value == HeaderTopRight)
            {
                return;
            }

            _headerTopRight = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }
    
    /// <summary>
    /// Middle right portion of the header.
    /// </summary>
    public string HeaderMiddleRight
    {
        get => _headerMiddleRight;
        set
        {
            if (value == HeaderMiddleRight)
            {
                return;
            }

            _headerMiddleRight = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }
    
    /// <summary>
    /// Bottom right portion of the header.
    /// </summary>
    public string HeaderBottomRight
    {
        get => _headerBottomRight;
        set
        {
            if (value == HeaderBottomRight)
            {
                return;
            }

            _headerBottomRight = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Shows the characteristic reactions used to form the load combinations if true.
    /// Different document generators might have different ways to show this.
    /// </summary>
    public bool ShowCaracteristicReactions
    {
        get => _showCaracteristicReactions;
        set
        {
            if (value == ShowCaracteristicReactions)
            {
                return;
            }

            _showCaracteristicReactions = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// If true, shows the detailed load combination information. For example the load combinations for the characteristic reaction force.
    /// Different document generators might have different ways to show this.
    /// </summary>
    public bool ShowDetailedLoadCombinationInfo
    {
        get => _showDetailedLoadCombinationInfo;
        set
        {
            if (value == ShowDetailedLoadCombinationInfo)
            {
                return;
            }

            _showDetailedLoadCombinationInfo = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    private void DataPoints_PropertiesChangedEvent(object? sender, EventArgs e)
    {
        // Forwards the collection's own sender, so listeners can receive the collection rather
        // than this settings object.
        PropertiesChangedEvent?.Invoke(sender, e);
    }
}
