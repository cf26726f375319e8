/*
 * Holds the settings for generated documentation: title, description, a three-by-three grid of
 * header texts, an optional header image, a collection of data points, and flags that choose which
 * reactions and calculation details are shown. Each setter ignores a value equal to the current
 * one and otherwise raises PropertiesChangedEvent. Changes inside the DataPoints collection reach
 * the same event through DataPoints_PropertiesChangedEvent. The DataPoints setter subscribes that
 * handler to the current collection and unsubscribes it from the replaced one.
 */
using System;
using System.Drawing;

namespace DaldaVo.Library.Models.Settings
{
    public class DocumentationSettings
    {
        /// <summary>
        /// Assigning through the property rather than the field attaches the forwarding handler, so
        /// edits to the initial collection are reported from the start.
        /// </summary>
        public DocumentationSettings()
        {
            DataPoints = new PropertyChangedCollection<DataPoint>();
        }

        /// <summary>
        /// Raised with EventArgs.Empty by this class's setters. When forwarded, it carries whatever
        /// sender and arguments the collection supplies.
        /// </summary>
        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        /// <summary>
        /// Default title; any string, including an empty one, is accepted.
        /// </summary>
        private string _documentTitle = "DaldaVo Documentation";
        private string _description = "";
        private string _headerTopLeft = "";
        private string _headerMiddleLeft = "";
        private string _headerBottomLeft = "";
        /// <summary>
        /// Bracketed defaults are stored as plain text; nothing in this class replaces them.
        /// </summary>
        private string _headerTopCenter = "[title]";
        private string _headerMiddleCenter = "";
        private string _headerBottomCenter = "";
        private string _headerTopRight = "[date]";
        private string _headerMiddleRight = "";
        private string _headerBottomRight = "[name]";
        /// <summary>
        /// Nullable only for the getter's unset check; the constructor assigns a collection at
        /// once.
        /// </summary>
        private PropertyChangedCollection<DataPoint>? _dataPoints;
        /// <summary>
        /// May be null; the setter accepts null without complaint.
        /// </summary>
        private Bitmap? _headerImage;
        private bool _showCaracteristicReactions = false;
        private bool _showDetailedLoadCombinationInfo = false;
        private bool _showCalculationDetailsULS = true;
        private bool _showCalculationDetailsSLS = true;
        private bool _showCalculationDetailsALS = true;
        private bool _showCalculationDetailsFire = true;
        public string DocumentTitle
        {
            get => _documentTitle;
            set
            {
                // String equality is by value, so assigning an equal title raises nothing.
                if (value == _documentTitle) return;
                _documentTitle = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public string Description
        {
            get => _description;
            set
            {
                if (value == _description) return;
                _description = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public PropertyChangedCollection<DataPoint> DataPoints
        {
            get
            {
                // Guards reads made before the constructor's assignment.
                if (_dataPoints == null) throw new NullReferenceException($"{nameof(DataPoints)} is not instantiated");
                return _dataPoints;
            }
            set
            {
                // A null collection is refused, which keeps the forwarding subscription attached
                // to a live collection.
                if (value == null) throw new ArgumentNullException(nameof(DataPoints));
                // Reassigning the same instance returns early, so the handler is never subscribed
                // twice.
                if (value == _dataPoints) return;

                // Detaches from the outgoing collection so its later edits no longer notify this
                // object. The getter used here still returns that old collection.
                if (_dataPoints != null) DataPoints.PropertiesChangedEvent -= DataPoints_PropertiesChangedEvent;
                _dataPoints = value;
                // Replacing the collection raises no PropertiesChangedEvent itself; only later
                // edits to the new collection do.
                DataPoints.PropertiesChangedEvent += DataPoints_PropertiesChangedEvent;
            }
        }

        public Bitmap? HeaderImage
        {
            get => _headerImage;

            set
            {
                // Bitmap has no value equality, so this is a reference test: a different Bitmap
                // with the same pixels still counts as a change.
                if (value == HeaderImage) return;
                _headerImage = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The nine header cells are named by row (Top, Middle, Bottom) and column (Left, Center,
        /// Right), and all share one setter pattern.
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
        /// Display flags: characteristic reactions and detailed load-combination info are off by
        /// default, and all four calculation-detail sections are on.
        /// </summary>
        public bool ShowCaracteristicReactions
        {
            get => _showCaracteristicReactions;

            set
            {
                if (value == _showCaracteristicReactions) return;
                _showCaracteristicReactions = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool ShowDetailedLoadCombinationInfo
        {
            get => _showDetailedLoadCombinationInfo;

            set
            {
                if (value == _showDetailedLoadCombinationInfo) return;
                _showDetailedLoadCombinationInfo = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool ShowCalculationDetailsULS
        {
            get => _showCalculationDetailsULS;

            set
            {
                if (value == _showCalculationDetailsULS) return;
                _showCalculationDetailsULS = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool ShowCalculationDetailsSLS
        {
            get => _showCalculationDetailsSLS;

            set
            {
                if (value == _showCalculationDetailsSLS) return;
                _showCalculationDetailsSLS = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool ShowCalculationDetailsALS
        {
            get => _showCalculationDetailsALS;

            set
            {
                if (value == _showCalculationDetailsALS) return;
                _showCalculationDetailsALS = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool ShowCalculationDetailsFire
        {
            get => _showCalculationDetailsFire;

            set
            {
                if (value == _showCalculationDetailsFire) return;
                _showCalculationDetailsFire = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Passes on the sender and arguments it received unchanged, so a handler may see a sender
        /// other than this settings object.
        /// </summary>
        private void DataPoints_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            PropertiesChangedEvent?.Invoke(sender, e);
        }
    }
}
