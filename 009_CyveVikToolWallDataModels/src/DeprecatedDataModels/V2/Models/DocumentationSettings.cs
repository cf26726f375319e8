/*
 * Keeps the texts and optional image for a document header: a title, a description and a
 * three-by-three grid of header cells. The cells are addressed by row (Top, Middle, Bottom) and
 * column (Left, Center, Right). Every setter ignores a value equal to the current one; otherwise
 * it stores the value and raises PropertiesChangedEvent, so subscribers get one notification per
 * actual change. The event carries EventArgs.Empty and does not say which property changed, so
 * listeners must read back whatever they show.
 */
using CyveVik.Tool.Wall.DataModels.Services;
using System.Drawing;
using System.Text.Json.Serialization;

namespace CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V2.Models
{
    internal class DocumentationSettings
    {
        private string _documentTitle = "CyveVik ShearWall Documentation";

        /// <summary>
        /// Raised synchronously inside a setter after the backing field is updated, so handlers
        /// already see the new value. Nothing is raised when there are no subscribers.
        /// </summary>
        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        public string DocumentTitle
        {
            get => _documentTitle;
            set
            {
                // String equality compares contents, so assigning the same text again raises no
                // event, even as a different string instance.
                if (value == DocumentTitle) return;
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
                if (value == Description) return;
                _description = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        private Bitmap? _headerImage;
        /// <summary>
        /// Serialized and deserialized through BitmapConverter instead of the serializer's default
        /// object handling.
        /// </summary>
        [JsonConverter(typeof(BitmapConverter))]
        public Bitmap? HeaderImage
        {
            get => _headerImage;
            set
            {
                // Bitmap does not overload ==, so this is a reference comparison: a different
                // Bitmap with identical pixels still counts as a change and raises the event.
                if (value == HeaderImage) return;
                _headerImage = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        private string _headerTopLeft = "";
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

        private string _headerMiddleLeft = "";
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

        private string _headerBottomLeft = "";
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
        /// The top-center, top-right and bottom-right cells start with bracketed tokens, the other
        /// cells start empty, and the title has a fixed default text.
        /// </summary>
        private string _headerTopCenter = "[title]";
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

        private string _headerMiddleCenter = "";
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

        private string _headerBottomCenter = "";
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

        private string _headerTopRight = "[date]";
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

        private string _headerMiddleRight = "";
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

        private string _headerBottomRight = "[name]";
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
    }
}
