/*
 * Holds the settings for a generated document: title, description, a collection of DataPoint
 * items, an optional header image, nine header text slots and two display flags. The header slots
 * form top, middle and bottom rows across left, center and right. Every setter stores only a
 * changed value and then raises PropertiesChangedEvent with this instance as sender. Changes
 * inside DataPoints reach the same event through DataPoints_PropertiesChangedEvent, which the
 * DataPoints setter attaches and detaches as collections are swapped.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V6.Enums;
using System;
using System.Drawing;
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V6.JsonConverters;

namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Models.Settings;

internal class DocumentationSettings
{
    /// <summary>
    /// Assigning through the property rather than the field subscribes to the new collection's
    /// event. The event raised here has no listeners yet.
    /// </summary>
    public DocumentationSettings()
    {
        DataPoints = new PropertyChangedCollection<DataPoint>();
    }

    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    private string _documentTitle = "DaldaVo Documentation";

    public string DocumentTitle
    {
        get => _documentTitle;
        set
        {
            // String comparison is ordinal, and null is not rejected by any of the string setters.
            if (value == DocumentTitle)
                return;
            _documentTitle = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    private string _description = "";

    public string Description
    {
        get => _description;
        set
        {
            if (value == Description)
                return;
            _description = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Null only before the constructor assigns it; in that case the getter throws
    /// NullReferenceException rather than returning null.
    /// </summary>
    private PropertyChangedCollection<DataPoint> _dataPoints;

    public PropertyChangedCollection<DataPoint> DataPoints
    {
        get
        {
            if (_dataPoints == null) throw new NullReferenceException("DataPoints is not instantiated");
            return _dataPoints;
        }
        set
        {
            // Null is rejected with ArgumentNullException, and assigning the same instance does
            // nothing, so the subscription is never doubled.
            if (value == null)
                throw new ArgumentNullException("DataPoints");
            if (ReferenceEquals(value, _dataPoints))
                return;
            // Detach from the old collection first so it stops raising events here once replaced.
            // Swapping collections raises PropertiesChangedEvent.
            if (_dataPoints != null) DataPoints.PropertiesChangedEvent -= DataPoints_PropertiesChangedEvent;
            // Because the field is replaced before subscribing, the DataPoints getter on the next
            // line returns the new collection.
            _dataPoints = value;
            DataPoints.PropertiesChangedEvent += DataPoints_PropertiesChangedEvent;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    private Bitmap _headerImage;

    [JsonConverter(typeof(BitmapConverter))]
    public Bitmap HeaderImage
    {
        get => _headerImage;
        set
        {
            // Comparison is by reference, so a different Bitmap with identical pixels still counts
            // as a change, and null is allowed. BitmapConverter handles JSON for this property.
            if (ReferenceEquals(value, HeaderImage))
                return;
            _headerImage = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }


    /// <summary>
    /// The nine header slots default to empty strings except the three noted further down.
    /// </summary>
    private string _headerTopLeft = "";

    public string HeaderTopLeft
    {
        get => _headerTopLeft;
        set
        {
            if (value == HeaderTopLeft)
                return;
            _headerTopLeft = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }


    private string _headerMiddleLeft = "";

    public string HeaderMiddleLeft
    {
        get => _headerMiddleLeft;
        set
        {
            if (value == HeaderMiddleLeft)
                return;
            _headerMiddleLeft = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }


    private string _headerBottomLeft = "";

    public string HeaderBottomLeft
    {
        get => _headerBottomLeft;
        set
        {
            if (value == HeaderBottomLeft)
                return;
            _headerBottomLeft = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The top-center, top-right and bottom-right slots default to the literal bracketed texts
    /// [title], [date] and [name]; this class stores them as plain strings.
    /// </summary>
    private string _headerTopCenter = "[title]";

    public string HeaderTopCenter
    {
        get => _headerTopCenter;
        set
        {
            if (value == HeaderTopCenter)
                return;
            _headerTopCenter = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    private string _headerMiddleCenter = "";

    public string HeaderMiddleCenter
    {
        get => _headerMiddleCenter;
        set
        {
            if (value == HeaderMiddleCenter)
                return;
            _headerMiddleCenter = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }


    private string _headerBottomCenter = "";

    public string HeaderBottomCenter
    {
        get => _headerBottomCenter;
        set
        {
            if (value == HeaderBottomCenter)
                return;
            _headerBottomCenter = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }


    private string _headerTopRight = "[date]";

    public string HeaderTopRight
    {
        get => _headerTopRight;
        set
        {
            if (value == HeaderTopRight)
                return;
            _headerTopRight = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }


    private string _headerMiddleRight = "";

    public string HeaderMiddleRight
    {
        get => _headerMiddleRight;
        set
        {
            if (value == HeaderMiddleRight)
                return;
            _headerMiddleRight = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }


    private string _headerBottomRight = "[name]";

    public string HeaderBottomRight
    {
        get => _headerBottomRight;
        set
        {
            if (value == HeaderBottomRight)
                return;
            _headerBottomRight = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Both flags default to false and raise the event only when they actually toggle.
    /// </summary>
    private bool _showCaracteristicReactions = false;

    public bool ShowCaracteristicReactions
    {
        get => _showCaracteristicReactions;
        set
        {
            if (value == ShowCaracteristicReactions)
                return;
            _showCaracteristicReactions = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    private bool _showDetailedLoadCombinationInfo = false;

    public bool ShowDetailedLoadCombinationInfo
    {
        get => _showDetailedLoadCombinationInfo;
        set
        {
            if (value == ShowDetailedLoadCombinationInfo)
                return;
            _showDetailedLoadCombinationInfo = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Forwards the original sender and arguments, so listeners receive the collection's sender
    /// here rather than this settings object, which the other setters pass.
    /// </summary>
    private void DataPoints_PropertiesChangedEvent(object? sender, EventArgs e)
    {
        PropertiesChangedEvent?.Invoke(sender, e);
    }
}
