/*
 * Settings for generated documentation: a title, a description, a collection of data points, an
 * optional header image, nine header text cells arranged as top, middle and bottom rows by left,
 * center and right, and two display flags. Every setter stores a value only when it differs from
 * the current one and then raises PropertiesChangedEvent with this as sender. The data point
 * collection is the one member with nested state. This object subscribes to the collection's own
 * PropertiesChangedEvent and re-raises it, so one subscription here covers changes at both levels.
 */
using System;
using System.Drawing;
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V3.JsonConverters;
using DaldaVo.DataModels.DeprecatedDataModels.V3.Models;

namespace DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Settings;

internal class DocumentationSettings
{
    /// <summary>
    /// By default the title holds a fixed text, the description is empty, and only the top-center,
    /// top-right and bottom-right header cells hold bracketed tokens. These strings are stored as
    /// given.
    /// </summary>
    private string _documentTitle = "DaldaVo Documentation";
    private string _description = "";
    /// <summary>
    /// Assigned in the constructor through the DataPoints setter. The setter refuses null, so the
    /// field stays non-null after construction.
    /// </summary>
    private PropertyChangedCollection<DataPoint> _dataPoints;
    private Bitmap _headerImage = null;
    private string _headerTopLeft = "";
    private string _headerMiddleLeft = "";
    private string _headerBottomLeft = "";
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
        // Going through the setter rather than the field attaches the forwarding handler. No one
        // can have subscribed yet, so nothing is raised.
        DataPoints = new PropertyChangedCollection<DataPoint>();
    }

    public event EventHandler<EventArgs> PropertiesChangedEvent;

    public string DocumentTitle
    {
        get { return _documentTitle; }
        set
        {
            // Strings are compared by value, so an equal but distinct string raises nothing. Null
            // is accepted and stored like any other value.
            if (value == DocumentTitle) return;
            _documentTitle = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public string Description
    {
        get { return _description; }
        set
        {
            if (value == Description) return;
            _description = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public PropertyChangedCollection<DataPoint> DataPoints
    {
        get
        {
            // The constructor assigns the field and the setter refuses null, so this throw only
            // guards a field that was never assigned.
            if (_dataPoints == null)
                throw new NullReferenceException($"{nameof(DataPoints)} is not instantiated");
            return _dataPoints;
        }
        set
        {
            // Null throws, and assigning the same collection object again is a no-op. The old
            // collection is unsubscribed first, so it can no longer raise events through this
            // object.
            if (value == null) throw new ArgumentNullException(nameof(DataPoints));
            if (ReferenceEquals(value, _dataPoints)) return;
            if (_dataPoints != null)
                DataPoints.PropertiesChangedEvent -= DataPoints_PropertiesChangedEvent;
            _dataPoints = value;
            // Swapping the whole collection raises PropertiesChangedEvent, and later changes
            // inside the new collection are forwarded.
            DataPoints.PropertiesChangedEvent += DataPoints_PropertiesChangedEvent;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Written and read through BitmapConverter; null means no header image.
    /// </summary>
    [JsonConverter(typeof(BitmapConverter))]
    public Bitmap HeaderImage
    {
        get { return _headerImage; }
        set
        {
            // Compared by reference, so a different Bitmap with identical pixels still counts as a
            // change.
            if (ReferenceEquals(value, HeaderImage)) return;
            _headerImage = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public string HeaderTopLeft
    {
        get { return _headerTopLeft; }
        set
        {
            // All nine header cells follow the same pattern. Any string, including null, is
            // accepted, and the event fires only on a value change.
            if (value == HeaderTopLeft) return;
            _headerTopLeft = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public string HeaderMiddleLeft
    {
        get { return _headerMiddleLeft; }
        set
        {
            if (value == HeaderMiddleLeft) return;
            _headerMiddleLeft = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public string HeaderBottomLeft
    {
        get { return _headerBottomLeft; }
        set
        {
            if (value == HeaderBottomLeft) return;
            _headerBottomLeft = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public string HeaderTopCenter
    {
        get { return _headerTopCenter; }
        set
        {
            if (value == HeaderTopCenter) return;
            _headerTopCenter = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public string HeaderMiddleCenter
    {
        get { return _headerMiddleCenter; }
        set
        {
            if (value == HeaderMiddleCenter) return;
            _headerMiddleCenter = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public string HeaderBottomCenter
    {
        get { return _headerBottomCenter; }
        set
        {
            if (value == HeaderBottomCenter) return;
            _headerBottomCenter = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public string HeaderTopRight
    {
        get { return _headerTopRight; }
        set
        {
            if (value == HeaderTopRight) return;
            _headerTopRight = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public string HeaderMiddleRight
    {
        get { return _headerMiddleRight; }
        set
        {
            if (value == HeaderMiddleRight) return;
            _headerMiddleRight = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public string HeaderBottomRight
    {
        get { return _headerBottomRight; }
        set
        {
            if (value == HeaderBottomRight) return;
            _headerBottomRight = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The flags raise the event only when toggled; setting false on a fresh instance does nothing.
    /// </summary>
    public bool ShowCaracteristicReactions
    {
        get { return _showCaracteristicReactions; }
        set
        {
            if (value == ShowCaracteristicReactions) return;
            _showCaracteristicReactions = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public bool ShowDetailedLoadCombinationInfo
    {
        get { return _showDetailedLoadCombinationInfo; }
        set
        {
            if (value == ShowDetailedLoadCombinationInfo) return;
            _showDetailedLoadCombinationInfo = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Re-raises the collection's event with the original sender and arguments. Subscribers here
    /// may therefore receive the collection, not this settings object, as sender.
    /// </summary>
    private void DataPoints_PropertiesChangedEvent(object sender, EventArgs e)
    {
        PropertiesChangedEvent?.Invoke(sender, e);
    }
}
