/*
 * Defines the license levels as Enumeration values, each backed by a private nested subclass. Each
 * subclass decides whether a model may be calculated and whether and how a watermark is drawn.
 * Callers take one of the static instances and ask it. Pro throws from WatermarkText, so
 * ShowWatermark has to be checked before asking for the text.
 */
using DaldaVo.DesktopUI.Exceptions;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.ColumnProperties;
using System;

namespace DaldaVo.DesktopUI.Enums
{
    internal abstract class License : Enumeration
    {
        /// <summary>
        /// FromValue and FromName match against these values: Ids 0, 1 and 2, with the names
        /// Starter, Student and Pro taken from nameof.
        /// </summary>
        public static readonly License Starter = new StarterLicense(0);
        public static readonly License Student = new StudentLicense(1);
        public static readonly License Pro = new ProLicense(2);

        internal abstract bool IsAllowedToCalculate(DaldaVoModel model);
        internal abstract bool ShowWatermark();
        internal abstract string WatermarkText();

        protected License(int id, string name) : base(id, name)
        {
        }

        private class ProLicense : License
        {
            internal ProLicense(int id) : base(id, nameof(Pro))
            {
            }

            internal override bool IsAllowedToCalculate(DaldaVoModel model) => true;
            internal override bool ShowWatermark()
            {
                return false;
            }

            internal override string WatermarkText()
            {
                throw new Exception("Watermark should not be added for pro license");
            }
        }

        private class StarterLicense : License
        {
            internal StarterLicense(int id) : base(id, nameof(Starter))
            {
            }

            /// <summary>
            /// Starter allows only steel columns whose section name is exactly HE300B; any other
            /// section or column type returns false.
            /// </summary>
            internal override bool IsAllowedToCalculate(DaldaVoModel model) => model.ColumnProperties is SteelColumnProperties steelColumn && steelColumn.SectionName == "HE300B"
                ? true : false;
            internal override bool ShowWatermark()
            {
                return false;
            }

            internal override string WatermarkText()
            {
                return Name;
            }
        }

        private class StudentLicense : License
        {
            internal StudentLicense(int id) : base(id, nameof(Student))
            {
            }

            internal override bool IsAllowedToCalculate(DaldaVoModel model) => true;
            internal override bool ShowWatermark()
            {
                return true;
            }

            internal override string WatermarkText()
            {
                return Name;
            }
        }
    }
}
