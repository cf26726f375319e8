using DaldaVo.Library.Models.Materials.Timber;
using System;

namespace DaldaVo.Library.Models.ColumnProperties
{
    /// <summary>
    /// <see cref="ColumnProperties"/> for timber columns.
    /// </summary>
    [Serializable]
    public class TimberColumnProperties : ColumnProperties
    {
        /// <summary>
        /// Initializes a new instance of <see cref="TimberColumnProperties"/> with default values.
        /// </summary>
        public TimberColumnProperties() : base()
        {
            // The field starts as C24, so the constructor subscribes to it here; from then on the
            // setter moves the handler to each new grade.
            TimberGrade.PropertiesChangedEvent += CustomTimberGrade_PropertiesChangedEvent;
        }

        private string _sectionName = "195x195";

        /// <summary>
        /// Gets or sets the section name of the timber section.
        /// </summary>
        public string SectionName
        {
            get => _sectionName;
            set
            {
                if (value == SectionName)
                {
                    return;
                }

                _sectionName = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        private TimberGrade _timberGrade = StandardTimberGrade.C24;

        /// <summary>
        /// Gets or sets Timber grade of the member.
        /// </summary>
        public TimberGrade TimberGrade
        {
            get
            {
                return _timberGrade;
            }

            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(TimberGrade));
                }

                // Null is rejected first, so the same instance set again is the only case that
                // returns without an event.
                if (value == _timberGrade)
                {
                    return;
                }

                // The handler is moved from the old grade to the new one, so only the current
                // grade's changes are reported.
                TimberGrade.PropertiesChangedEvent -= CustomTimberGrade_PropertiesChangedEvent;
                _timberGrade = value;
                TimberGrade.PropertiesChangedEvent += CustomTimberGrade_PropertiesChangedEvent;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        /// <inheritdoc/>
        public override string? ToString()
        {
            // Example: the defaults give "195x195 C24", if that is the grade's Name.
            return SectionName + " " + TimberGrade.Name;
        }

        private void CustomTimberGrade_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }
}
