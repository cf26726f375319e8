/*
 * Works out shear areas of steel cross-sections. Eq6_2_6_3e_Welded finds the area along y as the
 * gross area minus the sum of web height times web thickness. Its typed constructors only pull out
 * A and a list of (height, thickness) pairs: one pair for I-sections and channels, two identical
 * pairs for box and HSQ shapes. The rolled hollow-section classes split A by b/(b+h) or h/(b+h),
 * and the circular class takes 2A/π. Section6_2_6_3 switches on the runtime type of an ISection,
 * picks the equation class for each axis and returns NaN for any type it does not list.
 */
using BelveZa.Steel.Library.EN1993_1_5;
using BelveZa.Steel.Material.Library.Models;
using MiviZo.Steel.Library.Models.Sections;
using System.Runtime.CompilerServices;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_6_Shear.Section6_2_6_3_ShearArea
{
    public class Eq6_2_6_3e_Welded
    {
        /// <summary>
        /// Hotrolled parallel flange I-section
        /// </summary>
        /// <param name="section"></param>
        public Eq6_2_6_3e_Welded(ParallelFlangeISection section) : this(section.A, [(section.h - 2 * section.tf, section.tw)])
        {
        }

        /// <summary>
        /// Welded Singly-symmetric I-section
        /// </summary>
        /// <param name="section"></param>
        public Eq6_2_6_3e_Welded(WeldedSinglySymmetricISection section) : this(section.A, [(section.h - section.tfb - section.tft, section.tw)])
        {
        }

        /// <summary>
        /// Hotrolled tappered flange I-section
        /// </summary>
        /// <param name="section"></param>
        public Eq6_2_6_3e_Welded(TaperedFlangeISection section) : this(section.A, [(section.h - 2 * section.tf, section.tw)])
        {
        }

        /// <summary>
        /// Rolled parallel flange channel
        /// </summary>
        /// <param name="section"></param>
        public Eq6_2_6_3e_Welded(HotRolledParallelFlangeChannel section) : this(section.A, [(section.h - 2 * section.tf, section.tw)])
        {
        }

        /// <summary>
        /// Rolled tappered flange channel
        /// </summary>
        /// <param name="section"></param>
        public Eq6_2_6_3e_Welded(TaperedFlangeChannel section) : this(section.A, [(section.h - 2 * section.tf, section.tw)])
        {
        }

        /// <summary>
        /// Welded channel
        /// </summary>
        /// <param name="section"></param>
        public Eq6_2_6_3e_Welded(WeldedChannel section) : this(section.A, [(section.h - 2 * section.tf, section.tw)])
        {
        }

        /// <summary>
        /// Welded I-section
        /// </summary>
        /// <param name="section"></param>
        public Eq6_2_6_3e_Welded(WeldedISection section) : this(section.A, [(section.h - 2 * section.tf, section.tw)])
        {
        }

        /// <summary>
        /// Welded box-section
        /// </summary>
        /// <param name="section"></param>
        public Eq6_2_6_3e_Welded(WeldedRectangularHollowSection section) : this(section.A, [(section.h - 2 * section.t, section.t), (section.h - 2 * section.t, section.t)])
        {
        }

        /// <summary>
        /// Welded box-section
        /// </summary>
        /// <param name="section"></param>
        public Eq6_2_6_3e_Welded(WeldedSquareHollowSection section) : this(section.A, [(section.h - 2 * section.t, section.t), (section.h - 2 * section.t, section.t)])
        {
        }

        /// <summary>
        /// Hot formed square section
        /// </summary>
        /// <param name="section"></param>
        public Eq6_2_6_3e_Welded(HSQSection section) : this(section.A, [(section.Depth - section.BottomFlangeThickness - section.TopFlangeThickness, section.WebThickness), (section.Depth - section.BottomFlangeThickness - section.TopFlangeThickness, section.WebThickness)])
        {
        }

        /// <summary>
        /// Hot formed square section
        /// </summary>
        /// <param name="section"></param>
        public Eq6_2_6_3e_Welded(HSQHSection section) : this(section.A, [(section.Depth - section.BottomFlangeThickness - section.TopFlangeThickness, section.WebThickness), (section.Depth - section.BottomFlangeThickness - section.TopFlangeThickness, section.WebThickness)])
        {
        }

        /// <summary>
        /// Every typed constructor ends here. The collection expressions above become the List kept
        /// as Webs. An empty list leaves Avy equal to A. A null list makes the foreach throw a
        /// NullReferenceException.
        /// </summary>
        public Eq6_2_6_3e_Welded(double A, List<(double hWeb, double tWeb)> webs)
        {
            this.A = A;
            Webs = webs;

            //sum of sharearea of web
            double sum = 0;
            foreach (var item in Webs)
            {
                sum += item.hWeb * item.tWeb;
            }

            // For example, A = 5380 with one web (278.6, 7.1) gives sum = 1978.06 and Avy =
            // 3401.94. Nothing checks that the result is positive.
            Avy = A - sum;
        }
        public double A { get; }
        public List<(double hWeb, double tWeb)> Webs { get; }
        public double Avy { get; }

    }

    public class Eq6_2_6_3f_RolledRHS_Y
    {
        /// <summary>
        /// Cold-formed rectangular hollow section
        /// </summary>
        /// <param name="rectangularHollowSection"></param>
        public Eq6_2_6_3f_RolledRHS_Y(ColdFormedRectangularHollowSection section) : this(section.A, section.h, section.b)
        { }
        /// <summary>
        /// Hot-rolled rectangular hollow section
        /// </summary>
        public Eq6_2_6_3f_RolledRHS_Y(HotRolledRectangularHollowSection section) : this(section.A, section.h, section.b)
        { }


        /// <summary>
        /// Cold-formed square hollow section
        /// </summary>
        /// <param name="rectangularHollowSection"></param>
        public Eq6_2_6_3f_RolledRHS_Y(ColdFormedSquareHollowSection section) : this(section.A, section.h, section.h)
        { }
        /// <summary>
        /// Hot-rolled square hollow section
        /// </summary>
        public Eq6_2_6_3f_RolledRHS_Y(HotRolledSquareHollowSection section) : this(section.A, section.h, section.h)
        { }


        /// <summary>
        /// Square sections pass h as b, so h equals b and Avy is A/2.
        /// </summary>
        public Eq6_2_6_3f_RolledRHS_Y(double A, double h, double b)
        {
            this.A = A;
            this.h = h;
            this.b = b;
            // For A = 1000, h = 200 and b = 100, Avy = 1000·100/300 ≈ 333.33.
            Avy = A * b / (b + h);
        }
        public double A { get; }
        public double h { get; }
        public double b { get; }

        public double Avy { get; }
    }

    public class Eq6_2_6_3f_RolledRHS_Z
    {
        /// <summary>
        /// Cold-formed rectangular hollow section
        /// </summary>
        /// <param name="rectangularHollowSection"></param>
        public Eq6_2_6_3f_RolledRHS_Z(ColdFormedRectangularHollowSection section) : this(section.A, section.h, section.b)
        { }
        /// <summary>
        /// Hot-rolled rectangular hollow section
        /// </summary>
        public Eq6_2_6_3f_RolledRHS_Z(HotRolledRectangularHollowSection section) : this(section.A, section.h, section.b)
        { }


        /// <summary>
        /// Cold-formed square hollow section
        /// </summary>
        /// <param name="rectangularHollowSection"></param>
        public Eq6_2_6_3f_RolledRHS_Z(ColdFormedSquareHollowSection section) : this(section.A, section.h, section.h)
        { }
        /// <summary>
        /// Hot-rolled square hollow section
        /// </summary>
        public Eq6_2_6_3f_RolledRHS_Z(HotRolledSquareHollowSection section) : this(section.A, section.h, section.h)
        { }


        public Eq6_2_6_3f_RolledRHS_Z(double A, double h, double b)
        {
            this.A = A;
            this.h = h;
            this.b = b;
            // With the same numbers, Avz = 1000·200/300 ≈ 666.67. For equal inputs Avy and Avz add
            // up to A.
            Avz = A * h / (b + h);
        }
        public double A { get; }
        public double h { get; }
        public double b { get; }
        public double Avz { get; }
    }

    public class Eq6_2_6_3g_CircularHollow
    {
        /// <summary>
        /// Hot-rolled circular hollow section
        /// </summary>
        public Eq6_2_6_3g_CircularHollow(HotRolledCircularHollowSection section) : this(section.A)
        { }


        /// <summary>
        /// Circular hollow section (cold-formed and hot-rolled)
        /// </summary>
        public Eq6_2_6_3g_CircularHollow(double A)
        {
            this.A = A;
            // For A = 1000, Av ≈ 636.62. Both GetShearAreaY and GetShearAreaZ use this same value.
            Av = 2 * A / Math.PI;
        }

        public double A { get; }
        public double Av { get; }
    }

    public class Section6_2_6_3
    {
        /// <summary>
        /// eta comes from Section5_1 built on the material and is handed to the (a) and (d)
        /// equation classes. With type patterns the first matching case wins, so a section type
        /// derived from one listed earlier would take that earlier branch.
        /// </summary>
        public double GetShearAreaZ(ISection steelSection, SteelMaterial material)
        { 
        
            //Input
            Section5_1 section5_1 = new(material);
            double eta = section5_1.eta;

            switch (steelSection) 
            { 
                case ParallelFlangeISection section:
                    //eq 6.2.6.3(a)
                    return new Eq6_2_6_3a_RolledIHSection(section, eta).Avz;
                    
                case TaperedFlangeISection section:
                    //eq 6.2.6.3(a)
                    return new Eq6_2_6_3a_RolledIHSection(section, eta).Avz;

                case HotRolledParallelFlangeChannel section:
                    //eq 6.2.6.3(b)
                    return new Eq6_2_6_3b_RolledChannel(section).Avz;
                    
                case TaperedFlangeChannel section:
                    //eq 6.2.6.3(b)
                    return new Eq6_2_6_3b_RolledChannel(section).Avz;

                case WeldedChannel section:
                    //eq 6.2.6.3(d)
                    return new Eq6_2_6_3d_Welded(section, eta).Avz;

                case WeldedISection section:
                    //eq 6.2.6.3(d)
                    return new Eq6_2_6_3d_Welded(section, eta).Avz;

                case WeldedSinglySymmetricISection section:
                    //eq 6.2.6.3(d)
                    return new Eq6_2_6_3d_Welded(section, eta).Avz;

                case WeldedRectangularHollowSection section:
                    //eq 6.2.6.3(d)
                    return new Eq6_2_6_3d_Welded(section, eta).Avz;

                case WeldedSquareHollowSection section:
                    //eq 6.2.6.3(d)
                    return new Eq6_2_6_3d_Welded(section, eta).Avz;

                case HSQSection section:
                    //eq 6.2.6.3(d)
                    return new Eq6_2_6_3d_Welded(section, eta).Avz;

                case HSQHSection section:
                    //eq 6.2.6.3(d)
                    return new Eq6_2_6_3d_Welded(section, eta).Avz;

                case HotRolledRectangularHollowSection section:
                    //eq 6.2.6.3(f)
                    return new Eq6_2_6_3f_RolledRHS_Z(section).Avz;

                case ColdFormedRectangularHollowSection section:
                    //eq 6.2.6.3(f)
                    return new Eq6_2_6_3f_RolledRHS_Z(section).Avz;

                case HotRolledSquareHollowSection section:
                    //eq 6.2.6.3(f)
                    return new Eq6_2_6_3f_RolledRHS_Z(section).Avz;

                case ColdFormedSquareHollowSection section:
                    //eq 6.2.6.3(f)
                    return new Eq6_2_6_3f_RolledRHS_Z(section).Avz;

                case HotRolledCircularHollowSection section:
                    //eq 6.2.6.3(g)
                    return new Eq6_2_6_3g_CircularHollow(section).Av;

                case ColdFormedParallelFlangeChannel section:
                    //eq 6.2.6.3 from CIDECT Design guide 1 - Design guide for structural hollow section columns: Chapter 10.3.3 - Equation 10.6
                    return (section.h - 4 * section.t) * section.t;

                default:
                    // Reached for any section type not listed and also for a null steelSection,
                    // since a type pattern never matches null.
                    return double.NaN;
            }
        }

        /// <summary>
        /// For every I-section, channel, welded box and HSQ type, the y-axis area comes from the
        /// web-subtraction class. The hollow and circular types use the same classes as the z-axis
        /// method.
        /// </summary>
        public double GetShearAreaY(ISection steelSection, SteelMaterial material)
        {

            //Input
            Section5_1 section5_1 = new(material);
            double eta = section5_1.eta;

            switch (steelSection)
            {
                case ParallelFlangeISection section:
                    //eq 6.2.6.3(e)
                    return new Eq6_2_6_3e_Welded(section).Avy;

                case TaperedFlangeISection section:
                    //eq 6.2.6.3(e)
                    return new Eq6_2_6_3e_Welded(section).Avy;

                case HotRolledParallelFlangeChannel section:
                    //eq 6.2.6.3(e)
                    return new Eq6_2_6_3e_Welded(section).Avy;

                case TaperedFlangeChannel section:
                    //eq 6.2.6.3(e)
                    return new Eq6_2_6_3e_Welded(section).Avy;

                case WeldedChannel section:
                    //eq 6.2.6.3(e)
                    return new Eq6_2_6_3e_Welded(section).Avy;

                case WeldedISection section:
                    //eq 6.2.6.3(e)
                    return new Eq6_2_6_3e_Welded(section).Avy;

                case WeldedRectangularHollowSection section:
                    //eq 6.2.6.3(e)
                    return new Eq6_2_6_3e_Welded(section).Avy;

                case WeldedSquareHollowSection section:
                    //eq 6.2.6.3(e)
                    return new Eq6_2_6_3e_Welded(section).Avy;

                case WeldedSinglySymmetricISection section:
                    //eq 6.2.6.3(e)
                    return new Eq6_2_6_3e_Welded(section).Avy;

                case HSQSection section:
                    //eq 6.2.6.3(e)
                    return new Eq6_2_6_3e_Welded(section).Avy;

                case HSQHSection section:
                    //eq 6.2.6.3(e)
                    return new Eq6_2_6_3e_Welded(section).Avy;

                case HotRolledRectangularHollowSection section:
                    //eq 6.2.6.3(f)
                    return new Eq6_2_6_3f_RolledRHS_Y(section).Avy;

                case ColdFormedRectangularHollowSection section:
                    //eq 6.2.6.3(f)
                    return new Eq6_2_6_3f_RolledRHS_Y(section).Avy;

                case HotRolledSquareHollowSection section:
                    //eq 6.2.6.3(f)
                    return new Eq6_2_6_3f_RolledRHS_Y(section).Avy;

                case ColdFormedSquareHollowSection section:
                    //eq 6.2.6.3(f)
                    return new Eq6_2_6_3f_RolledRHS_Y(section).Avy;

                case HotRolledCircularHollowSection section:
                    //eq 6.2.6.3(g)
                    return new Eq6_2_6_3g_CircularHollow(section).Av;

                case ColdFormedParallelFlangeChannel section:
                    //eq 6.2.6.3 from CIDECT Design guide 1 - Design guide for structural hollow section columns: Chapter 10.3.3 - Equation 10.7
                    return 2 * (section.b - 2 * section.t) * section.t;

                default:
                    // As in GetShearAreaZ, an unlisted or null section gives NaN rather than an
                    // exception.
                    return double.NaN;
            }
        }
    }
}
