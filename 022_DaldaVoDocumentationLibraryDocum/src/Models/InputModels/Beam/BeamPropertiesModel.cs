/*
 * Defines an abstract base for material-specific beam properties, with steel and timber variants
 * that keep the section and grade or material passed to their primary constructors.
 * SteelSectionPropertiesModel pairs a steel section with settable section values.
 */
using BelveZa.Timber.Library.Models.Material;
using BelveZa.Timber.Library.Models.TimberSection;
using MiviZo.Steel.Library.Models.Sections;

namespace DaldaVo.Documentation.Library.Documentation.Models.InputModels.Beam
{
    /// <summary>
    /// Has no members, so one property type can carry steel, timber or concrete beams; users tell
    /// them apart by runtime type.
    /// </summary>
    public abstract class BeamPropertiesModel
    {
        protected BeamPropertiesModel()
        {

        }
    }

    public class SteelBeamPropertiesModel(ISection section, string steelGrade) : BeamPropertiesModel
    {
        public ISection Section { get; } = section;
        public string SteelGrade { get; } = steelGrade;
    }

    public class SteelSectionPropertiesModel(ISection steelSection)
    {
        public ISection SteelSection { get; } = steelSection;

        /// <summary>
        /// Each value starts at 0 until set. Nothing here derives them from SteelSection.
        /// </summary>
        public double I_y { get; set; }
        public double I_z { get; set; }
        public double A { get; set; }
        public double W_ply { get; set; }
        public double W_plz { get; set; }
        public double W_ely { get; set; }
        public double W_elz { get; set; }
        public double g { get; set; }
    }

    public class TimberBeamPropertiesModel(ITimberSection section, TimberMaterial timberMaterial) : BeamPropertiesModel
    {
        public ITimberSection Section { get; } = section;
        public TimberMaterial TimberMaterial { get; } = timberMaterial;
    }
}
