using System;
using System.Drawing;
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V4.JsonConverters;

namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Models.Settings
{
    /// <summary>
    /// Represents the settings used when generating an "IDeprecatedModel"
    /// </summary>
    internal class DocumentationSettings
    {
        /// <summary>
        /// Never null after construction: the constructor fills it through the DataPoints setter,
        /// and that setter refuses null.
        /// </summary>
        private PropertyChangedCollection<DataPoint> _dataPoints;
        private Bitmap _headerImage;
        /// <summary>
        /// Setters accept any string, including null and empty, with no trimming or length rule.
        /// </summary>
        private string _documentTitle = "DaldaVo Documentation";
        private string _description = "";

        private string _headerTopLeft = "";
        private string _headerMiddleLeft = "";
        private string _headerBottomLeft = "";

        /// <summary>
        /// Only three header cells start with bracketed tokens; the other six start empty.
        /// </summary>
        private string _headerTopCenter = "[title]";
        private string _headerMiddleCenter = "";
        private string _headerBottomCenter = "";

        private string _headerTopRight = "[date]";
        private string _headerMiddleRight = "";
        private string _headerBottomRight = "[name]";

        /// <summary>
        /// Both flags start false, so a new instance shows neither the characteristic reactions nor
        /// the detailed combination info.
        /// </summary>
        private bool _showCaracteristicReactions = false;
        private bool _showDetailedLoadCombinationInfo = false;

        public DocumentationSettings()
        {
            // Goes through the setter rather than the field so the change handler gets subscribed;
            // writing the field directly would leave data point changes unforwarded.
            DataPoints = new PropertyChangedCollection<DataPoint>();
        }
        
        /// <summary>
        /// Raised with this instance as sender for its own properties, but with the collection as
        /// sender when a data point change is forwarded.
        /// </summary>
        public event EventHandler<EventArgs> PropertiesChangedEvent;

        /// <summary>
        /// The DocumentTitle of the WordDocument
        /// </summary>
        public string DocumentTitle
        {
            get => _documentTitle;
            set
            {
                // String == compares contents, so re-assigning an equal string raises nothing;
                // null and empty count as different values.
                if (value == DocumentTitle) return;
                _documentTitle = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The Description of the WordDocument
        /// </summary>
        public string Description
        {
            get => _description;
            set
            {
                if (value == Description) return;
                _description = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The dataPoints made in the section editor for the current cross-section
        /// </summary>
        /// <exception cref="NullReferenceException"></exception>
        /// <exception cref="ArgumentNullException"></exception>
        public PropertyChangedCollection<DataPoint> DataPoints
        {
            get
            {
                // The constructor and the setter keep the field non-null, so this guard is not
                // expected to fire.
                if (_dataPoints == null) throw new NullReferenceException("DataPoints is not instantiated");
                return _dataPoints;
            }
            set
            {
                if (value == null) throw new ArgumentNullException("DataPoints");
                // Re-assigning the current collection returns early; otherwise the handler would
                // be subscribed twice and forward every change twice.
                if (ReferenceEquals(value, _dataPoints)) return;
                // Detach from the old collection first; otherwise it would keep raising this
                // instance's event after being replaced.
                if (_dataPoints != null) DataPoints.PropertiesChangedEvent -= DataPoints_PropertiesChangedEvent;
                // Swapping the collection raises PropertiesChangedEvent, and so do later changes
                // inside the new collection.
                _dataPoints = value;
                DataPoints.PropertiesChangedEvent += DataPoints_PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        
        /// <summary>
        /// Image displayed on the header of the WordDocument
        /// </summary>
        [JsonConverter(typeof(BitmapConverter))]
        public Bitmap HeaderImage
        {
            get => _headerImage;
            set
            {
                
                // Compared by reference: a different Bitmap with identical pixels still raises the
                // event, and null is accepted.
                if (ReferenceEquals(value, HeaderImage)) return;
                _headerImage = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Text to appear in the top left corner
        /// </summary>
        public string HeaderTopLeft
        {
            get => _headerTopLeft;
            set
            {
                if (value == HeaderTopLeft) return;
                _headerTopLeft = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Text to appear in the middle left corner
        /// </summary>
        public string HeaderMiddleLeft
        {
            get => _headerMiddleLeft;
            set
            {
                if (value == HeaderMiddleLeft) return;
                _headerMiddleLeft = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Text to appear in the bottom left corner
        /// </summary>
        public string HeaderBottomLeft
        {
            get => _headerBottomLeft;
            set
            {
                if (value == HeaderBottomLeft) return;
                _headerBottomLeft = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Text to appear in the top middle corner
        /// </summary>
        public string HeaderTopCenter
        {
            get => _headerTopCenter;
            set
            {
                if (value == HeaderTopCenter) return;
                _headerTopCenter = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Text to appear in the middle middle corner
        /// </summary>
        public string HeaderMiddleCenter
        {
            get => _headerMiddleCenter;
            set
            {
                if (value == HeaderMiddleCenter) return;
                _headerMiddleCenter = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Text to appear in the bottom middle corner
        /// </summary>
        public string HeaderBottomCenter
        {
            get => _headerBottomCenter;
            set
            {
                if (value == HeaderBottomCenter) return;
                _headerBottomCenter = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Text to appear in the top right corner
        /// </summary>
        public string HeaderTopRight
        {
            get => _headerTopRight;
            set
            {
                if (value == HeaderTopRight) return;
                _headerTopRight = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Text to appear in the middle right corner
        /// </summary>
        public string HeaderMiddleRight
        {
            get => _headerMiddleRight;
            set
            {
                if (value == HeaderMiddleRight) return;
                _headerMiddleRight = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Text to appear in the bottom right corner
        /// </summary>
        public string HeaderBottomRight
        {
            get => _headerBottomRight;
            set
            {
                if (value == HeaderBottomRight) return;
                _headerBottomRight = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        

        /// <summary>
        /// Whether the characteristic force from the Eurocode should be shown
        /// </summary>
        public bool ShowCaracteristicReactions
        {
            get => _showCaracteristicReactions;
            set
            {
                if (value == ShowCaracteristicReactions) return;
                _showCaracteristicReactions = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Whethert the load combination factors should be displayed as well or it should be just a table.
        /// </summary>
        public bool ShowDetailedLoadCombinationInfo 
        { 
            get => _showDetailedLoadCombinationInfo; 
            set 
            {
                if(value == ShowDetailedLoadCombinationInfo) return;
                _showDetailedLoadCombinationInfo = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Forwards the collection's sender and arguments unchanged rather than substituting this
        /// instance.
        /// </summary>
        private void DataPoints_PropertiesChangedEvent(object sender, EventArgs e)
        {
            PropertiesChangedEvent?.Invoke(sender, e);
        }
    }
}
