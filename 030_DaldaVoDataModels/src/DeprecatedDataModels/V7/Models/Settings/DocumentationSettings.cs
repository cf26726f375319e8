/*
 * Holds the settings for generated documentation: a title, a description, a header image, nine
 * header text cells named by row and column, two display flags and a collection of DataPoint
 * entries. Every setter returns on an unchanged value; otherwise it stores the value and raises
 * PropertiesChangedEvent. Changes inside the DataPoints collection are forwarded through the same
 * event, so a subscriber hears both replacements of the collection and edits within it. The
 * constructor installs an empty collection, which keeps DataPoints non-null from then on.
 */
using System;
using System.Drawing;
using DaldaVo.DataModels.DeprecatedDataModels.V7.JsonConverters;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V7.Models.Settings
{
    internal class DocumentationSettings
    {
        /// <summary>
        /// Never null after construction, because the constructor assigns a collection and the
        /// setter rejects null.
        /// </summary>
        private PropertyChangedCollection<DataPoint> _dataPoints;
        private Bitmap _headerImage;

        /// <summary>
        /// Empty text fields are stored as empty strings, not null.
        /// </summary>
        private string _documentTitle = "DaldaVo Documentation";
        private string _description = "";

        private string _headerTopLeft = "";
        private string _headerMiddleLeft = "";
        private string _headerBottomLeft = "";

        /// <summary>
        /// The bracketed defaults are stored as literal text; nothing in this class replaces them.
        /// </summary>
        private string _headerTopCenter = "[title]";
        private string _headerMiddleCenter = "";
        private string _headerBottomCenter = "";

        private string _headerTopRight = "[date]";
        private string _headerMiddleRight = "";
        private string _headerBottomRight = "[name]";

        private bool _showCaracteristicReactions = false;
        private bool _showDetailedLoadCombinationInfo = false;

        public event EventHandler<EventArgs> PropertiesChangedEvent;

        public DocumentationSettings()
        {
            // Assigning through the property rather than the field attaches the forwarding
            // handler. The event raised here has no subscribers yet.
            DataPoints = new PropertyChangedCollection<DataPoint>();
        }

        public string DocumentTitle
        {
            get => _documentTitle;
            set
            {
                // Strings compare by value, so assigning an equal string from another source
                // raises no event. Null is accepted and stored.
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
                // Only reachable if the field were never assigned; after construction the getter
                // always returns a collection.
                if (_dataPoints == null)
                    throw new NullReferenceException($"{nameof(DataPoints)} is not instantiated");
                return _dataPoints;
            }
            set
            {
                // Null throws ArgumentNullException. Assigning the same instance returns without
                // touching subscriptions or raising an event.
                if (value == null)
                    throw new ArgumentNullException(nameof(DataPoints));
                if (value == _dataPoints)
                    return;
                // The handler is removed from the old collection first, so that collection's later
                // edits no longer reach this object's subscribers. On the first assignment there
                // is no old collection to detach from.
                if(_dataPoints != null)
                    DataPoints.PropertiesChangedEvent -= DataPoints_PropertiesChangedEvent;
                _dataPoints = value;
                // Swapping in a new collection raises PropertiesChangedEvent, and so do later
                // changes inside the collection.
                DataPoints.PropertiesChangedEvent += DataPoints_PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// BitmapConverter handles the image in JSON. Equality here is by reference: the same
        /// Bitmap assigned again raises nothing, while a separate but identical copy raises an
        /// event.
        /// </summary>
        [JsonConverter(typeof(BitmapConverter))]
        public Bitmap HeaderImage
        {
            get => _headerImage;
            set
            {
                if (value == HeaderImage)
                    return;
                _headerImage = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// All nine header cells follow the same pattern: no validation, value equality on strings,
        /// and one event per actual change.
        /// </summary>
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
        /// Both flags default to false and raise one event per toggle.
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

        /// <summary>
        /// Passes on the sender and arguments it received unchanged, rather than substituting this
        /// settings object as sender.
        /// </summary>
        private void DataPoints_PropertiesChangedEvent(object sender, EventArgs e)
        {
            PropertiesChangedEvent?.Invoke(sender, e);
        }
    }
}
