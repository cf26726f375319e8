/*
 * Computes the shear area Avz of a rolled channel from the area, flange width, flange thickness,
 * web thickness and root radius r1 of either channel type. Only one root radius enters, where the
 * I-section form adds 2r.
 */
using MiviZo.Steel.Library.Models.Sections;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_6_Shear.Section6_2_6_3_ShearArea
{
    public class Eq6_2_6_3b_RolledChannel
    {
        public Eq6_2_6_3b_RolledChannel(HotRolledParallelFlangeChannel section) : this(section.A, section.b, section.tf, section.tw, section.r1) { }
        public Eq6_2_6_3b_RolledChannel(TaperedFlangeChannel section) : this(section.A, section.b, section.tf, section.tw, section.r1) { }
        /// <summary>
        /// Example: A = 3000, b = 80, tf = 10, tw = 6 and r = 10 give 3000 − 1600 + 160 = 1560.
        /// </summary>
        public Eq6_2_6_3b_RolledChannel(double A, double b, double tf, double tw, double r)
        {
            this.A = A;
            this.b = b;
            this.tf = tf;
            this.tw = tw;
            this.r = r;
            //equation 6.9
            Avz = A - (2 * b * tf) + (tw + r ) * tf;
        }

        public double A { get; }
        public double b { get; }
        public double tf { get; }
        public double tw { get; }
        public double r { get; }
        public double Avz { get; }
    }
}
