/*
 * Computes the shear area Avz of a welded section as η times the summed web areas. Each
 * section-type constructor turns its geometry into a list of (hw, tw) pairs, with hw being the
 * depth minus the flange thicknesses, and chains to the general constructor.
 */
using MiviZo.Steel.Library.Models.Sections;
using System.Collections.Generic;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_6_Shear.Section6_2_6_3_ShearArea
{
    public class Eq6_2_6_3d_Welded
    {
        public Eq6_2_6_3d_Welded(WeldedChannel section, double eta) : this(eta, new List<(double, double)>() { (section.h - (section.tf * 2), section.tw) }) { }
        public Eq6_2_6_3d_Welded(WeldedISection section, double eta) : this(eta, new List<(double, double)>() { (section.h - (section.tf * 2), section.tw) }) { }
        /// <summary>
        /// Singly symmetric I-sections subtract the top and bottom flange thicknesses separately.
        /// </summary>
        public Eq6_2_6_3d_Welded(WeldedSinglySymmetricISection section, double eta) : this(eta, new List<(double, double)>() { (section.h - section.tft - section.tfb, section.tw) }) { }
        /// <summary>
        /// Hollow sections contribute two identical webs, each of clear height h − 2t and thickness
        /// t. The HSQ constructors likewise list two webs.
        /// </summary>
        public Eq6_2_6_3d_Welded(WeldedRectangularHollowSection section, double eta) : this(eta, new List<(double, double)>() { (section.h - (section.t * 2), section.t), (section.h - (section.t * 2), section.t) }) { }
        public Eq6_2_6_3d_Welded(WeldedSquareHollowSection section, double eta) : this(eta, new List<(double, double)>() { (section.h - (section.t * 2), section.t), (section.h - (section.t * 2), section.t) }) { }
        public Eq6_2_6_3d_Welded(HSQSection section, double eta) : this(eta, new List<(double, double)>() { (section.Depth - section.TopFlangeThickness - section.BottomFlangeThickness, section.WebThickness),
            (section.Depth - section.TopFlangeThickness - section.BottomFlangeThickness, section.WebThickness) }) { }

        public Eq6_2_6_3d_Welded(HSQHSection section, double eta) : this(eta, new List<(double, double)>() { (section.Depth - section.TopFlangeThickness - section.BottomFlangeThickness, section.WebThickness),
            (section.Depth - section.TopFlangeThickness - section.BottomFlangeThickness, section.WebThickness) }) { }

        /// <summary>
        /// Example: a hollow section with h = 300, t = 10 and η = 1.2 gives 2 · 280 · 10 · 1.2 =
        /// 6720. An empty list gives Avz = 0.
        /// </summary>
        public Eq6_2_6_3d_Welded(double eta, List<(double hw, double tw)> webs)
        {
            this.eta = eta;
            Webs = webs;
            double sumWebsArea = 0;
            foreach (var item in Webs)
            {
                sumWebsArea = sumWebsArea + item.hw * item.tw;
            }
            Avz = eta * sumWebsArea;
        }
        public double eta { get; }
        public List < (double hw, double tw)> Webs { get; }
        public double Avz { get; }
    }
}
