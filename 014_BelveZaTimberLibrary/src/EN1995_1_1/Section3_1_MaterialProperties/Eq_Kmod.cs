using BelveZa.Timber.Library.Extensions;
using BelveZa.Timber.Library.Models;

namespace BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties
{
    /// <summary>
    /// Looks up kmod once, at construction, from the material type of the beam section. Materials
    /// with no table entry throw NotImplementedException.
    /// </summary>
    public class Eq_Kmod
    {
        private readonly Table3_1_KMod _table3_1_KMod = new();
        public Eq_Kmod(BeamSection beamSection, Enums.ServiceClass serviceClass, Enums.LoadDuration loadDuration)
        {
            BeamSection = beamSection;
            ServiceClass = serviceClass;
            LoadDuration = loadDuration;

            // Get the kMod value from a lookup or calculation based on service class, load duration, and material type.
            kMod = _table3_1_KMod.GetKMod(ServiceClass, LoadDuration, BeamSection.TimberMaterial.Type);
        }
        // Holds the beam section data to which the time-dependent factor applies.
        public BeamSection BeamSection { get; }

        // Defines the environmental conditions (e.g., humidity) for the service class.
        public Enums.ServiceClass ServiceClass { get; }

        // Indicates the duration of the load applied (e.g., permanent, long-term, etc.).
        public Enums.LoadDuration LoadDuration { get; }

        // The resulting time-dependent modification factor used to adjust design values.
        public double kMod { get; }

        // Returns a string describing the "kmod" factor for display purposes.
        public string GetkModString()
        {
            // LaTeX-style label formatted with two decimals; for example, kMod = 0.8 displays as
            // 0.80.
            return $"k_{{mod}} = {kMod.ToString("N2")} ({LoadDuration.DescriptionString()} load)";
        }
    }
}
