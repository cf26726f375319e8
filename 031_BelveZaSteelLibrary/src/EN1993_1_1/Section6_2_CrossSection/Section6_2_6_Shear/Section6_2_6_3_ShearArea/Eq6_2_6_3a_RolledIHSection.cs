using MiviZo.Steel.Library.Models.Sections;
using System;
using System.Linq;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_6_Shear.Section6_2_6_3_ShearArea
{
    public class Eq6_2_6_3a_RolledIHSection
    {
        public Eq6_2_6_3a_RolledIHSection(ParallelFlangeISection section, double eta) : this(section.A, section.b, section.tf, section.tw, section.r1, section.h - (2 * section.tf), eta) { }
        public Eq6_2_6_3a_RolledIHSection(TaperedFlangeISection section, double eta) : this(section.A, section.b, section.tf, section.tw, section.r1, section.h - (2 * section.tf), eta) { }
        public Eq6_2_6_3a_RolledIHSection(double A, double b, double tf, double tw, double r, double hw,double eta)
        {
            this.A = A;
            this.b = b;
            this.tf = tf;
            this.tw = tw;
            this.r = r;
            this.eta = eta;
            this.hw = hw;
            //equation 6.6
            double Avz1 = A - (2 * b * tf) + (tw + 2 * r) * tf;
            // Example: A = 5000, b = 150, tf = 10, tw = 7 and r = 15 give 2370. With hw = 280 and
            // η = 1.2 the web area is 2352, so Avz = 2370.
            double Avz2 = eta * hw * tw;
            Avz = Math.Max(Avz1, Avz2);
        }

        public double A { get; }
        public double b { get; }
        public double tf { get; }
        public double tw { get; }
        public double r { get; }
        public double eta { get; }
        public double hw { get; }
        public double Avz { get; }
    }
}
