using DaldaVo.Library.Models.Materials.Steel;
using System;

namespace DaldaVo.Library.Models.ColumnProperties
{
    /// <summary>
    /// <see cref="ColumnProperties"/> for steel columns.
    /// </summary>
    [Serializable]
    public class SteelColumnProperties : ColumnProperties
    {
        /// <summary>
        /// Initializes a new instance of <see cref="SteelColumnProperties"/> with default values.
        /// </summary>
        public SteelColumnProperties() : base()
        {
            // The field starts as S355, so the constructor subscribes to it here; from then on the
            // setter moves the handler to each new grade.
            SteelGrade.PropertiesChangedEvent += CustomSteelGrade_PropertiesChangedEvent;
        }

        private string _sectionName = "HE300B";

        /// <summary>
        /// Gets or sets the section name of the steel section.
        /// </summary>
        public string SectionName
        {
            get => _sectionName;
            set
            {
                // A null name is stored without complaint, and ToString then shows just a space
                // and the grade name.
                if (value == SectionName)
                {
                    return;
                }

                _sectionName = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        private SteelGrade _steelGrade = StandardSteelGrade.S355;

        /// <summary>
        /// Gets or sets steel grade of the member.
        /// </summary>
        public SteelGrade SteelGrade
        {
            get
            {
                return _steelGrade;
            }

            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(SteelGrade));
                }

                if (value == SteelGrade)
                {
                    return;
                }

                // The handler comes off the old grade before the swap, so changes in a grade that
                // was replaced are no longer reported.
                SteelGrade.PropertiesChangedEvent -= CustomSteelGrade_PropertiesChangedEvent;
                _steelGrade = value;
                SteelGrade.PropertiesChangedEvent += CustomSteelGrade_PropertiesChangedEvent;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        /// <inheritdoc/>
        public override string? ToString()
        {
            // Example: the defaults give "HE300B S355", if that is the grade's Name.
            return SectionName + " " + SteelGrade.Name;
        }

        /// <summary>
        /// A change inside the grade is reported as a change of this column, with this object as
        /// the sender.
        /// </summary>
        private void CustomSteelGrade_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }
}
