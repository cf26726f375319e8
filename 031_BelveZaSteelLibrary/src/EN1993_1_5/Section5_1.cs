/*
 * Computes a factor named eta from a steel material once, at construction, and exposes it
 * read-only. The constructor stores the material first because getEta reads it. getEta returns 1.2
 * for the listed S460 grades and otherwise passes the decision to getEtaFromFy.
 */
using BelveZa.Steel.Material.Library.Enums;
using BelveZa.Steel.Material.Library.Models;

namespace BelveZa.Steel.Library.EN1993_1_5
{
    public class Section5_1
    {
        public Section5_1(SteelMaterial material)
        {
            Material = material;
            // Must come after the Material assignment. eta is fixed here and is not recomputed
            // later.
            eta = getEta();
        }
        public SteelMaterial Material { get; }
        public double eta { get; }
        /// <summary>
        /// The listed S460 grades give 1.2. Other grades depend on their maximum fy, and a
        /// null material gives 1.0.
        /// </summary>
        private double getEta()
        {
            if (Material != null)
            {

                if (this.Material.SteelGrade == SteelGrade.S460 ||
                   this.Material.SteelGrade == SteelGrade.S460M ||
                   this.Material.SteelGrade == SteelGrade.S460Q ||
                   this.Material.SteelGrade == SteelGrade.S460QL ||
                   this.Material.SteelGrade == SteelGrade.S460QL1)
                {
                    return 1.2;
                }

                return getEtaFromFy();
            }


            return 1.0;
        }

        private double getEtaFromFy()
        {
            // A null or empty Fys falls through to 1.0.
            if (this.Material.Fys != null && this.Material.Fys.Any())
            {
                // Takes the largest second tuple item. For example, entries of 355e6 and 275e6
                // give 355e6, which is at most 460e6, so eta is 1.2. A maximum of 690e6 gives 1.0.
                var FyMax = this.Material.Fys.Max(item => item.Item2);
                if (FyMax <= 460e6)
                    return 1.2;
            }

            return 1.0;
        }
    }
}
