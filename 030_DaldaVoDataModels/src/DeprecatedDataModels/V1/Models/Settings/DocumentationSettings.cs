/*
 * Collects the text, image and options that shape a generated document, including a three-by-three
 * grid of header texts and a collection of data points. Every setter that changes a value raises
 * the class's change event. Changes inside the data-point collection are forwarded through the
 * same event, with the data point or the collection as sender. The data-point collection is
 * created in the constructor and can be swapped, but never set to null.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V1.JsonConverters;
using System.Drawing;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V1.Models.Settings
{
    internal class DocumentationSettings
    {
        #region Fields

        /// <summary>
        /// Plain text defaults. The bracketed header entries are stored literally, and nothing in
        /// this class replaces them.
        /// </summary>
        private string _documentTitle = "DaldaVo Documentation";
        private string _description = "";
        /// <summary>
        /// Assigned only through the DataPoints setter, so the forwarding subscription is always
        /// attached to the current collection.
        /// </summary>
        private PropertyChangedCollection<DataPoint> _dataPoints;
        private Bitmap? _headerImage;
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

        #endregion

        #region Constructors

        public DocumentationSettings()
        {
            // Goes through the setter rather than the field so the new collection is subscribed.
            // The event raised here has no listeners yet.
            DataPoints = new PropertyChangedCollection<DataPoint>();
        }

        #endregion

        #region Events

        public event EventHandler<EventArgs> PropertiesChangedEvent;

        #endregion

        #region Properties
        public string DocumentTitle
        {
            get { return _documentTitle; }
            set
            {
                // Strings compare by value, so setting the same text again raises nothing. Null is
                // accepted and stored.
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

        /// <summary>
        /// Replacing the collection moves the subscription to the new one and raises a
        /// notification of its own. Null throws.
        /// </summary>
        public PropertyChangedCollection<DataPoint> DataPoints
        {
            get { return _dataPoints; }
            set
            {
                // Null is refused before the equality test, so the collection can never be
                // cleared.
                if (value == null) throw new ArgumentNullException(nameof(DataPoints));
                if (value == DataPoints) return;
                // Detaching the old collection stops its later changes from being forwarded once
                // it is replaced. The null test covers the first assignment, made from the
                // constructor.
                if (DataPoints != null) DataPoints.PropertiesChangedEvent -= DataPoints_PropertiesChangedEvent;
                _dataPoints = value;
                // Reads the property after the field is assigned, so this subscribes to the new
                // collection.
                DataPoints.PropertiesChangedEvent += DataPoints_PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The image is written and read by BitmapConverter instead of the serializer's default
        /// handling.
        /// </summary>
        [JsonConverter(typeof(BitmapConverter))]
        public Bitmap? HeaderImage
        {
            get { return _headerImage; }
            set
            {
                // Bitmaps are compared by reference, so assigning a different Bitmap with
                // identical pixels still counts as a change. Null is allowed and clears the image.
                if (value == HeaderImage) return;
                _headerImage = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// One of nine header cells, named by row and column. Each cell follows the same compare,
        /// store and notify pattern.
        /// </summary>
        public string HeaderTopLeft
        {
            get { return _headerTopLeft; }
            set
            {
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
        /// Both display switches default to false and notify only when flipped.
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

        #endregion

        #region Data point event handlers

        /// <summary>
        /// Passes the original sender on. A listener receives a data point when that point's
        /// location changes, and the collection when points are added or removed.
        /// </summary>
        private void DataPoints_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            PropertiesChangedEvent?.Invoke(sender, e);
        }

        #endregion
    }
}
