/*
 * Settings for a generated document: title, description, a nine-slot header text grid, an optional
 * header image, a collection of data points and two display flags. Every setter returns early on
 * an unchanged value and otherwise raises PropertiesChangedEvent. Changes raised by the data-point
 * collection are forwarded through the same event, so one subscription here sees edits anywhere in
 * the settings. The constructor installs an empty collection through the property, which attaches
 * that forwarding.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V5.JsonConverters;
using System.Drawing;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Models.Settings;

internal class DocumentationSettings {

  #region Fields

  /// <summary>
  /// Never null after construction: the constructor assigns it and the setter rejects null.
  /// </summary>
  private PropertyChangedCollection<DataPoint> _dataPoints;
  private Bitmap _headerImage;
  private string _documentTitle = "DaldaVo Documentation";
  private string _description = "";
  private string _headerTopLeft = "";
  private string _headerMiddleLeft = "";
  private string _headerBottomLeft = "";
  /// <summary>
  /// Placeholder tokens in the header slots are stored as plain text; nothing in this class
  /// replaces them.
  /// </summary>
  private string _headerTopCenter = "[title]";
  private string _headerMiddleCenter = "";
  private string _headerBottomCenter = "";
  private string _headerTopRight = "[date]";
  private string _headerMiddleRight = "";
  private string _headerBottomRight = "[name]";
  private bool _showCaracteristicReactions = false;
  private bool _showDetailedLoadCombinationInfo = false;

  #endregion Fields

  public DocumentationSettings() {
    DataPoints = new PropertyChangedCollection<DataPoint>();
  }

  #region Events

  public event EventHandler<EventArgs> PropertiesChangedEvent;

  #endregion Events

  #region Properties

  /// <summary>
  /// String setters accept null and empty text. Equality is by string value, so assigning the same
  /// text again raises nothing.
  /// </summary>
  public string DocumentTitle {
    get {
      return _documentTitle;
    }
    set {
      if (value == DocumentTitle)
        return;
      _documentTitle = value;
      PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }
  }

  public string Description {
    get {
      return _description;
    }
    set {
      if (value == Description)
        return;
      _description = value;
      PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }
  }

  public PropertyChangedCollection<DataPoint> DataPoints {
    get {
      if (_dataPoints is null)
        throw new NullReferenceException($"{nameof(DataPoints)} is not instantiated");
      return _dataPoints;
    }
    set {
      // Null is checked before the equality test, so assigning null always throws, even on the
      // first assignment.
      if (value is null)
        throw new ArgumentNullException(nameof(DataPoints));
      if (value == _dataPoints)
        return;
      // Detach from the old collection first so it stops forwarding changes here once replaced.
      // Replacing the collection itself raises an event, and changes inside a collection are
      // forwarded.
      if (_dataPoints != null)
        DataPoints.PropertiesChangedEvent -= DataPoints_PropertiesChangedEvent;
      _dataPoints = value;
      // The subscription is added only after the field holds the new collection, and the change
      // event fires last, so listeners see the finished state.
      DataPoints.PropertiesChangedEvent += DataPoints_PropertiesChangedEvent;
      PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }
  }

  /// <summary>
  /// The named converter handles the image in JSON, and null is accepted and stored. Bitmap
  /// compares by reference, so assigning a different object with the same pixels still raises the
  /// event.
  /// </summary>
  [JsonConverter(typeof(BitmapConverter))]
  public Bitmap HeaderImage {
    get {
      return _headerImage;
    }
    set {
      if (value == HeaderImage)
        return;
      _headerImage = value;
      PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }
  }

  /// <summary>
  /// The nine header properties form a three-by-three grid, named by row (Top, Middle, Bottom) and
  /// column (Left, Center, Right). Each follows the same compare, store, notify sequence.
  /// </summary>
  public string HeaderTopLeft {
    get {
      return _headerTopLeft;
    }
    set {
      if (value == HeaderTopLeft)
        return;
      _headerTopLeft = value;
      PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }
  }

  public string HeaderMiddleLeft {
    get {
      return _headerMiddleLeft;
    }
    set {
      if (value == HeaderMiddleLeft)
        return;
      _headerMiddleLeft = value;
      PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }
  }

  public string HeaderBottomLeft {
    get {
      return _headerBottomLeft;
    }
    set {
      if (value == HeaderBottomLeft)
        return;
      _headerBottomLeft = value;
      PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }
  }

  public string HeaderTopCenter {
    get {
      return _headerTopCenter;
    }
    set {
      if (value == HeaderTopCenter)
        return;
      _headerTopCenter = value;
      PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }
  }

  public string HeaderMiddleCenter {
    get {
      return _headerMiddleCenter;
    }
    set {
      if (value == HeaderMiddleCenter)
        return;
      _headerMiddleCenter = value;
      PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }
  }

  public string HeaderBottomCenter {
    get {
      return _headerBottomCenter;
    }
    set {
      if (value == HeaderBottomCenter)
        return;
      _headerBottomCenter = value;
      PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }
  }

  /// <summary>
  /// The defaults put tokens in top center, top right and bottom right; the other six slots start
  /// empty.
  /// </summary>
  public string HeaderTopRight {
    get {
      return _headerTopRight;
    }
    set {
      if (value == HeaderTopRight)
        return;
      _headerTopRight = value;
      PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }
  }

  public string HeaderMiddleRight {
    get {
      return _headerMiddleRight;
    }
    set {
      if (value == HeaderMiddleRight)
        return;
      _headerMiddleRight = value;
      PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }
  }

  public string HeaderBottomRight {
    get {
      return _headerBottomRight;
    }
    set {
      if (value == HeaderBottomRight)
        return;
      _headerBottomRight = value;
      PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }
  }

  /// <summary>
  /// The display flags default to false, and only an actual toggle raises the event.
  /// </summary>
  public bool ShowCaracteristicReactions {
    get => _showCaracteristicReactions;
    set {
      if (value == ShowCaracteristicReactions)
        return;
      _showCaracteristicReactions = value;
      PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }
  }

  public bool ShowDetailedLoadCombinationInfo {
    get => _showDetailedLoadCombinationInfo;
    set {
      if (value == ShowDetailedLoadCombinationInfo)
        return;
      _showDetailedLoadCombinationInfo = value;
      PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }
  }

  #endregion Properties

  #region Functions

  /// <summary>
  /// Passes the collection's sender through unchanged, so for data-point changes listeners get that
  /// sender rather than this object.
  /// </summary>
  private void DataPoints_PropertiesChangedEvent(object sender, EventArgs e) {
    PropertiesChangedEvent?.Invoke(sender, e);
  }

  #endregion Functions
}
