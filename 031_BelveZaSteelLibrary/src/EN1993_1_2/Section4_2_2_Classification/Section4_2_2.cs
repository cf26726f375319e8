/*
 * Reuses the base cross-section classification but scales its epsilon by 0.85, so classification
 * runs with a smaller epsilon than the base class would use.
 */
using BelveZa.Steel.Library.EN1993_1_2.Section3_MaterialProperties;
using BelveZa.Steel.Material.Library.Enums;
using BelveZa.Steel.Material.Library.Models;
using GarveZa.Library;
using System.Runtime.CompilerServices;
using static System.Net.Mime.MediaTypeNames;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_2_Classification
{
    public class Section4_2_2 : EN1993_1_1.Section5_5_Classification.Section5_5
    { 
        protected override double GetEpsilon(SteelMaterial material, double nominalThickness)
        {
            return 0.85 * base.GetEpsilon(material, nominalThickness);
        }
    }
}
