/*
 * Holds the options for a generated documentation report: title, description, a header image, a
 * three-by-three grid of header text cells, a collection of data points and five display flags.
 * Each setter compares the new value with the current one and raises PropertiesChangedEvent only
 * on a change. The data point collection is subscribed to when it is assigned, and its own change
 * events are passed on through the same PropertiesChangedEvent. A single handler here therefore
 * sees both edits to the settings and edits inside the collection.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V9.JsonConverters;
using System.Drawing;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Settings
{
    internal class DocumentationSettings
    {
        /// <summary>
        /// Non-null once the constructor has run, because the constructor assigns it through the
        /// property, which also attaches the forwarding handler.
        /// </summary>
        private PropertyChangedCollection<DataPoint> _dataPoints;
        private string _documentTitle = "DaldaVo Documentation";
        private string _description = "";

        private Bitmap _headerImage;

        /// <summary>
        /// The header cells are grouped by position: top, middle and bottom rows across left,
        /// center and right columns.
        /// </summary>
        private string _headerTopLeft = "";
        private string _headerMiddleLeft = "";
        private string _headerBottomLeft = "";

        /// <summary>
        /// Bracketed defaults such as [title], [date] and [name] are stored as plain text; nothing
        /// in this class replaces them.
        /// </summary>
        private string _headerTopCenter = "[title]";
        private string _headerMiddleCenter = "";
        private string _headerBottomCenter = "";

        private string _headerTopRight = "[date]";
        private string _headerMiddleRight = "";
        private string _headerBottomRight = "[name]";
        private bool _showCaracteristicReactions = false;
        private bool _showDetailedLoadCombinationInfo = false;
        private bool _showCalculationDetailsULS = true;
        private bool _showCalculationDetailsSLS = true;
        private bool _showCalculationDetailsFire = true;

        public DocumentationSettings()
        {
            // Assigning through the setter rather than the field is what attaches
            // DataPoints_PropertiesChangedEvent. Writing _dataPoints directly would leave changes
            // inside the collection unreported.
            DataPoints = new PropertyChangedCollection<DataPoint>();
        }

        /// <summary>
        /// Raised with this as sender for direct edits, but with the collection's own sender when
        /// forwarded from DataPoints.
        /// </summary>
        public event EventHandler<EventArgs>? PropertiesChangedEvent;
        public string DocumentTitle
        {
            get => _documentTitle;
            set
            {
                // String == compares contents, so assigning an equal but distinct string raises
                // nothing. Null is accepted without a check.
                if (value == DocumentTitle)
                    return;

                _documentTitle = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        public string Description
        {
            get => _description;
            set
            {
                // Description defaults to an empty string and follows the same equality rule as
                // the title.
                if (value == Description)
                    return;

                _description = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        public PropertyChangedCollection<DataPoint> DataPoints
        {
            get
            {
                // Reachable only before the constructor finishes, because the setter never stores
                // null.
                if (_dataPoints is null)
                    throw new NullReferenceException($"{nameof(DataPoints)} is not instantiated");

                return _dataPoints;
            }
            set
            {
                if (value is null)
                    throw new ArgumentNullException(nameof(DataPoints));

                // Assigning the same collection again returns early, which also keeps its handler
                // from being attached a second time.
                if (value == _dataPoints)
                    return;

                // Must run before the field is replaced. The DataPoints getter reads _dataPoints,
                // so unsubscribing afterwards would detach from the new collection and leave the
                // old one still forwarding.
                if (_dataPoints != null)
                    DataPoints.PropertiesChangedEvent -= DataPoints_PropertiesChangedEvent;

                _dataPoints = value;
                // Replacing the collection raises an event, and later changes inside the
                // collection are reported.
                DataPoints.PropertiesChangedEvent += DataPoints_PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Written and read by BitmapConverter rather than the default converter.
        /// </summary>
        [JsonConverter(typeof(BitmapConverter))]
        public Bitmap HeaderImage
        {
            get => _headerImage;
            set
            {
                // Bitmap == compares references, so a different Bitmap with identical pixels still
                // counts as a change and raises the event.
                if (value == HeaderImage)
                    return;

                // Null is accepted and stored like any other image reference.
                _headerImage = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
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
        /// These flags start false for reactions and detailed combination info, and true for the
        /// three calculation detail sections.
        /// </summary>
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
        public bool ShowCalculationDetailsULS
        {
            get => _showCalculationDetailsULS;
            set
            {
                if (value == ShowCalculationDetailsULS)
                    return;

                _showCalculationDetailsULS = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        public bool ShowCalculationDetailsSLS
        {
            get => _showCalculationDetailsSLS;
            set
            {
                if (value == ShowCalculationDetailsSLS)
                    return;

                _showCalculationDetailsSLS = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        public bool ShowCalculationDetailsFire
        {
            get => _showCalculationDetailsFire;
            set
            {
                if (value == ShowCalculationDetailsFire)
                    return;

                _showCalculationDetailsFire = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Passes the original sender and event args through unchanged, so handlers cannot assume
        /// the sender is this settings object.
        /// </summary>
        private void DataPoints_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            PropertiesChangedEvent?.Invoke(sender, e);
        }
    }
}
