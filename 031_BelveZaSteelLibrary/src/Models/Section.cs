/*
 * Wraps a library cross-section object as a design-check model: it copies area, section moduli,
 * inertias and stress points, and assigns a section-type category and a Table6_4 category. The
 * static factory picks a constructor from the concrete shape. The four I-shape constructors also
 * set h and b, and every other shape leaves them NaN. SetSectionParameters must then be called
 * with a material to fill the shear areas, hw, tw and ShearBucklingCheck; until then these stay
 * NaN or null. GetAmVAndAmVb computes fire-exposure section factors straight from the wrapped
 * section and does not depend on that material step.
 */
using MiviZo.Steel.Library.Models;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models.Settings;
using MiviZo.Steel.Library.Enums;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_6_Shear.Section6_2_6_3_ShearArea;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_6_Shear;
using BelveZa.Steel.Material.Library.Models;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_5_SteelTemperature;
using MiviZo.Steel.Library.Models.Sections;

namespace BelveZa.Steel.Library.Models;
public class Section
{
    /// <summary>
    /// The four I-shapes go to typed constructors that also set h and b, and every other listed
    /// shape goes to the private ISection constructor. Any other runtime type throws an Exception
    /// whose message holds the type name. A null section falls to the discard arm, where
    /// section.GetType() throws NullReferenceException.
    /// </summary>
    public static Section GetSection(MiviZo.Steel.Library.Models.Sections.ISection section, string? id = null)
    {
        return section switch
        {
            MiviZo.Steel.Library.Models.Sections.ParallelFlangeISection pfs => new Section(pfs, id),
            MiviZo.Steel.Library.Models.Sections.WeldedISection wfs => new Section(wfs, id),
            MiviZo.Steel.Library.Models.Sections.TaperedFlangeISection tfis => new Section(tfis, id),
            MiviZo.Steel.Library.Models.Sections.WeldedSinglySymmetricISection wssyms => new Section(wssyms, id),
            MiviZo.Steel.Library.Models.Sections.TaperedFlangeChannel => new Section(section, id),
            MiviZo.Steel.Library.Models.Sections.HotRolledParallelFlangeChannel => new Section(section, id),
            MiviZo.Steel.Library.Models.Sections.WeldedChannel => new Section(section, id),
            MiviZo.Steel.Library.Models.Sections.WeldedRectangularHollowSection => new Section(section, id),
            MiviZo.Steel.Library.Models.Sections.WeldedSquareHollowSection => new Section(section, id),
            MiviZo.Steel.Library.Models.Sections.HotRolledRectangularHollowSection => new Section(section, id),
            MiviZo.Steel.Library.Models.Sections.ColdFormedRectangularHollowSection => new Section(section, id),
            MiviZo.Steel.Library.Models.Sections.HotRolledSquareHollowSection => new Section(section, id),
            MiviZo.Steel.Library.Models.Sections.ColdFormedSquareHollowSection => new Section(section, id),
            MiviZo.Steel.Library.Models.Sections.HotRolledCircularHollowSection => new Section(section, id),
            MiviZo.Steel.Library.Models.Sections.ColdFormedParallelFlangeChannel => new Section(section, id),
            MiviZo.Steel.Library.Models.Sections.HotRolledEqualLegAngle => new Section(section, id),
            MiviZo.Steel.Library.Models.Sections.HotRolledAngle => new Section(section, id),
            MiviZo.Steel.Library.Models.Sections.RoundBar => new Section(section, id),
            MiviZo.Steel.Library.Models.Sections.FlatBar => new Section(section, id),
            MiviZo.Steel.Library.Models.Sections.HSQSection => new Section(section, id),
            MiviZo.Steel.Library.Models.Sections.HSQHSection => new Section(section, id),
            MiviZo.Steel.Library.Models.Sections.WeldedAngle => new Section(section, id),
            MiviZo.Steel.Library.Models.Sections.ColdFormedAngle => new Section(section, id),
            MiviZo.Steel.Library.Models.Sections.TaperedTSection => new Section(section, id),
            MiviZo.Steel.Library.Models.Sections.WeldedTSection => new Section(section, id),
            MiviZo.Steel.Library.Models.Sections.DoubleWeldedChannel => new Section(section, id),
            MiviZo.Steel.Library.Models.Sections.DoubleTaperedFlangeChannel => new Section(section, id),
            MiviZo.Steel.Library.Models.Sections.DoubleHotRolledParallelFlangeChannel => new Section(section, id),
            MiviZo.Steel.Library.Models.Sections.DoubleWeldedAngle => new Section(section, id),
            MiviZo.Steel.Library.Models.Sections.DoubleHotRolledAngle => new Section(section, id),
            _ => throw new Exception("Unknown Section Type - " + section.GetType().ToString())
        };
    }

    /// <summary>
    /// Copied from section.Type in the private constructor and read by getTable6_4_CrossSectionType
    /// to tell hot-rolled I-shapes apart. It stays Unknown only for the parameterless constructor.
    /// </summary>
    public MiviZo.Steel.Library.Enums.SectionType CrossSectionType { get; } = MiviZo.Steel.Library.Enums.SectionType.Unknown;

    /// <summary>
    /// Set from getSectionType at construction, but settable, so callers may override the derived
    /// value.
    /// </summary>
    public BelveZa.Steel.Library.Enums.SectionType SectionType { get; set; } = BelveZa.Steel.Library.Enums.SectionType.Unknown;
   /// <summary>
   /// Set from getTable6_4_CrossSectionType at construction, and also settable.
   /// </summary>
   public BelveZa.Steel.Library.Enums.Table6_4_CrossSectionType Table6_4_CrossSectionType { get; set; } = BelveZa.Steel.Library.Enums.Table6_4_CrossSectionType.Unknown;
    /// <summary>
    /// Stays null until SetSectionParameters runs, and stays null for shapes whose hw or tw is NaN.
    /// </summary>
    public BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_6_Shear.Eq6_22_ShearBuckling? ShearBucklingCheck { get; set; } = null;

    /// <summary>
    /// True only when the wrapped section is a DoubleSection, such as the paired channel and angle
    /// types.
    /// </summary>
    public bool BuiltUpSectionAcc6_4_4 { get; } = false;

    /// <summary>
    /// NaN means "not set". h and b are filled only by the typed I-shape constructors. Av_Y, Av_Z,
    /// hw and tw are filled only by SetSectionParameters, and the rest are copied in the private
    /// constructor.
    /// </summary>
    public double h { get; set; } = double.NaN;
    public double b { get; set; } = double.NaN;
    public double A { get; set; } = double.NaN;
    public double Wpl_Y { get; set; } = double.NaN;
    public double Welmin_Y { get; set; } = double.NaN;
    public double Wpl_Z { get; set; } = double.NaN;
    public double Welmin_Z { get; set; } = double.NaN;
    public double ip { get; set; } = double.NaN;
    public double Av_Z { get; set; } = double.NaN;
    public double Iy { get; set; } = double.NaN;
    public double Av_Y { get; set; } = double.NaN;
    public double Iz { get; set; } = double.NaN;
    public double hw { get; set; } = double.NaN;
    public double tw { get; set; } = double.NaN;
    /// <summary>
    /// Keeps this empty list if reading section.StressPoints throws during construction.
    /// </summary>
    public List<StressPoint> StressPoints { get; set; } = new();
    public double It { get; set; } = double.NaN;
    public double Iw { get; set; } = double.NaN;

    /// <summary>
    /// Computes the shear areas from the wrapped section and a material; used only by
    /// SetSectionParameters.
    /// </summary>
    private Section6_2_6_3 Section6_2_6_3_ShearArea { get; } = new();
    /// <summary>
    /// Leaves SteelSection and Id null and every number NaN. SetSectionParameters and GetAmVAndAmVb
    /// both dereference SteelSection, so they must not be called on such an instance.
    /// </summary>
    public Section() { }
    /// <summary>
    /// The chained private constructor runs first, so h and b are set after every copied property
    /// and classification.
    /// </summary>
    public Section(MiviZo.Steel.Library.Models.Sections.ParallelFlangeISection section, string? id = null) : this((MiviZo.Steel.Library.Models.Sections.ISection)section,id)
    {
        h = section.h;
        b = section.b;
    }

    public Section(MiviZo.Steel.Library.Models.Sections.WeldedISection section, string? id = null) : this((MiviZo.Steel.Library.Models.Sections.ISection)section, id)
    {
        h = section.h;
        b = section.b;
    }

    /// <summary>
    /// b takes the narrower flange: with bt = 200 and bb = 300, b = 200.
    /// </summary>
    public Section(MiviZo.Steel.Library.Models.Sections.WeldedSinglySymmetricISection section, string? id = null) : this((MiviZo.Steel.Library.Models.Sections.ISection)section, id)
    {
        h = section.h;
        b = Math.Min(section.bt,section.bb);
    }

    public Section(MiviZo.Steel.Library.Models.Sections.TaperedFlangeISection section, string? id = null) : this((MiviZo.Steel.Library.Models.Sections.ISection)section, id)
    {
        h = section.h;
        b = section.b;
    }


    /// <summary>
    /// Common path for every shape. Id falls back to section.Name when no id is passed.
    /// </summary>
    private Section(MiviZo.Steel.Library.Models.Sections.ISection section, string? id = null)
    {
        Id = id??section.Name;
        SteelSection = section;
        CrossSectionType = section.Type;
        A = section.A;
        Welmin_Z = section.W_elz;
        Welmin_Y = section.W_ely;
        Wpl_Y = section.W_ply;
        Wpl_Z = section.W_plz;
        ip = section.PolarRaiudOfGyration;
        Iy = section.Iy;
        Iz = section.Iz;
        It = section.It;
        Iw = section.Iomega;

        // Any exception from the StressPoints getter is swallowed, leaving the empty list from the
        // property initializer.
        try
        {
            StressPoints = section.StressPoints;
        }
        catch
        {
        }

        if (section is DoubleSection)
            BuiltUpSectionAcc6_4_4 = true;

        // Both classifiers switch on SteelSection, so they must run after it is assigned above.
        SectionType = getSectionType();
        Table6_4_CrossSectionType = getTable6_4_CrossSectionType();
    }

    
    public MiviZo.Steel.Library.Models.Sections.ISection SteelSection { get; }
    public string Id { get; set; }

    /// <summary>
    /// Builds a list of (Am/V, boxed Am/V) pairs. The first pair uses the full exposure with the
    /// caller's boxing flag; the second value forces boxed = true. A top-only pair is added when
    /// the top is exposed, and a bottom-only pair when the bottom is exposed, each using the V for
    /// that single side. The list always holds at least one pair, so First cannot throw. Left and
    /// right never get pairs of their own.
    /// </summary>
    public (double,double) GetAmVAndAmVb(FireExposure fireExposure)
    {
        var result = new List<(double AmV,double AmVb)>();
        var v = SteelSection.GetV(fireExposure);
        var am = SteelSection.Am(fireExposure.FireTopSide, fireExposure.FireRightSide, fireExposure.FireBottomSide, fireExposure.FireLeftSide, fireExposure.SteelMemberBoxed);
        var AmV = am / v;
        var amb = SteelSection.Am(fireExposure.FireTopSide, fireExposure.FireRightSide, fireExposure.FireBottomSide, fireExposure.FireLeftSide, true);
        var AmVb = amb / v;
        result.Add((AmV, AmVb));

        if (fireExposure.FireTopSide)
        {
            var v2 = SteelSection.GetV(FireExposureType.Top);
            var am2 = SteelSection.Am(true, false, false, false, fireExposure.SteelMemberBoxed);
            var AmV2 = am2 / v2;
            var amb2 = SteelSection.Am(true, false, false, false, true);
            var AmVb2 = amb2 / v2;
            result.Add((AmV2, AmVb2));
        }

        if (fireExposure.FireBottomSide)
        {
            var v2 = SteelSection.GetV(FireExposureType.Bottom);
            var am2 = SteelSection.Am(false, false, true, false, fireExposure.SteelMemberBoxed);
            var AmV2 = am2 / v2;
            var amb2 = SteelSection.Am(false, false, true, false, true);
            var AmVb2 = amb2 / v2;
            result.Add((AmV2, AmVb2));
        }

        // Picks the pair with the largest Am/V, and its AmVb comes with it rather than being the
        // largest AmVb. For example, (150, 100) and a top-only (180, 90) return (180, 90).
        return result.OrderByDescending(item=>item.Item1).First();
    }

    /// <summary>
    /// Order matters: hw and tw must be set before Set_ShearBucklingCheck reads them. Calling again
    /// with another material recomputes the shear areas and the check.
    /// </summary>
    public void SetSectionParameters(SteelMaterial material)
    {
        Av_Y = Section6_2_6_3_ShearArea.GetShearAreaY(SteelSection, material);
        Av_Z = Section6_2_6_3_ShearArea.GetShearAreaZ(SteelSection, material);
        Set_hw_tw();
        Set_ShearBucklingCheck(material);
    }

    /// <summary>
    /// hw is the clear web depth between flanges or walls, and tw is the web or wall thickness. For
    /// example, h = 300 with tf = 10.7 gives hw = 300 − 2·10.7 = 278.6.
    /// </summary>
    private void Set_hw_tw()
    {
        switch (SteelSection)
        {
            case ParallelFlangeISection section:
                hw = section.h - section.tf * 2;
                tw = section.tw;
                break;
            case TaperedFlangeISection section:
                hw = section.h - section.tf * 2;
                tw = section.tw;
                break;
            case HotRolledParallelFlangeChannel section:
                hw = section.h - section.tf * 2;
                tw = section.tw;
                break;
            case TaperedFlangeChannel section:
                hw = section.h - section.tf * 2;
                tw = section.tw;
                break;
            case WeldedChannel section:
                hw = section.h - section.tf * 2;
                tw = section.tw;
                break;


            case WeldedISection section:
                hw = section.h - section.tf * 2;
                tw = section.tw;
                break;
            // Hollow sections subtract the wall thickness t from both ends, and t also serves as
            // the web thickness.
            case WeldedRectangularHollowSection section:
                hw = section.h - section.t * 2;
                tw = section.t;
                break;
            case WeldedSquareHollowSection section:
                hw = section.h - section.t * 2;
                tw = section.t;
                break;
            case HotRolledRectangularHollowSection section:
                hw = section.h - section.t * 2;
                tw = section.t;
                break;
            case ColdFormedRectangularHollowSection section:
                hw = section.h - section.t * 2;
                tw = section.t;
                break;
            case HotRolledSquareHollowSection section:
                hw = section.h - section.t * 2;
                tw = section.t;
                break;
            case ColdFormedSquareHollowSection section:
                hw = section.h - section.t * 2;
                tw = section.t;
                break;
            // hw is NaN here, so no shear buckling check is built for this shape.
            case HotRolledCircularHollowSection section:
                hw = double.NaN;
                tw = section.t;
                break;
                
            // Only one leg thickness is subtracted: h = 100, t = 10 gives hw = 90.
            case HotRolledEqualLegAngle section:
                hw = section.h - section.t;
                tw = section.t;
                break;

            // Flanges of unequal thickness are subtracted separately, for example h = 400, tfb =
            // 15, tft = 12 gives hw = 373.
            case WeldedSinglySymmetricISection section:
                hw = section.h - section.tfb - section.tft;
                tw = section.tw;
                break;
            case HSQSection section:
                hw = section.Depth - section.TopFlangeThickness - section.BottomFlangeThickness;
                tw = section.WebThickness;
                break;
            case HSQHSection section:
                hw = section.Depth - section.TopFlangeThickness - section.BottomFlangeThickness;
                tw = section.WebThickness;
                break;

            case ColdFormedParallelFlangeChannel section:
                hw = section.Depth - 2d * section.t;
                tw = section.t;
                break;
            // Shapes without a case, such as bars, the other angles, T-sections and double
            // sections, get NaN for both values, which turns off the shear buckling check.
            default:
                hw = double.NaN;
                tw = double.NaN;
                break;
        }
    }

    /// <summary>
    /// Returns early without touching ShearBucklingCheck, so the property keeps its previous value,
    /// which is null on the first call.
    /// </summary>
    private void Set_ShearBucklingCheck(SteelMaterial material)
    {
        if (double.IsNaN(hw) || double.IsNaN(tw)) return;
        ShearBucklingCheck = new Eq6_22_ShearBuckling(hw, tw, material);
    }

    /// <summary>
    /// Used only at construction. Shapes without a case here, including circular hollow sections,
    /// angles, bars, T-sections and double sections, get Unknown.
    /// </summary>
    private BelveZa.Steel.Library.Enums.SectionType getSectionType()
    {
        switch (SteelSection)
        {
            case ParallelFlangeISection:
            case TaperedFlangeISection:
            case WeldedISection:
                return BelveZa.Steel.Library.Enums.SectionType.HSection;
            case WeldedSinglySymmetricISection:
                return BelveZa.Steel.Library.Enums.SectionType.MonoSymmetricHSection;
            case ColdFormedRectangularHollowSection:
            case ColdFormedSquareHollowSection:
            case HotRolledRectangularHollowSection:
            case HotRolledSquareHollowSection:
            case WeldedRectangularHollowSection:
            case WeldedSquareHollowSection:
                return BelveZa.Steel.Library.Enums.SectionType.RHS;
            case HotRolledParallelFlangeChannel:
            case ColdFormedParallelFlangeChannel:
            case TaperedFlangeChannel:
            case WeldedChannel:
                return BelveZa.Steel.Library.Enums.SectionType.USection;
            case HSQSection:
            case HSQHSection:
                return BelveZa.Steel.Library.Enums.SectionType.HSQSection;
        }

        return BelveZa.Steel.Library.Enums.SectionType.Unknown;
    }

   /// <summary>
   /// Hot-rolled I-shapes map to RolledISection, welded I-shapes to WeldedISection, and every other
   /// listed shape to OtherSection.
   /// </summary>
   private BelveZa.Steel.Library.Enums.Table6_4_CrossSectionType getTable6_4_CrossSectionType()
    {
         switch (SteelSection)
        {
            case ColdFormedRectangularHollowSection:
            case ColdFormedSquareHollowSection:
            case HotRolledRectangularHollowSection:
            case HotRolledSquareHollowSection:
            case WeldedRectangularHollowSection:
            case WeldedSquareHollowSection:
            case HotRolledParallelFlangeChannel:
            case ColdFormedParallelFlangeChannel:
            case TaperedFlangeChannel:
            case WeldedChannel:
            case HotRolledEqualLegAngle:
            case RoundBar:
            case FlatBar:
            case HotRolledCircularHollowSection:
            case HSQSection:
            case HSQHSection:
            case HotRolledAngle:
            case WeldedAngle:
            case ColdFormedAngle:
            case TaperedTSection:
            case WeldedTSection:
            case DoubleWeldedChannel:
            case DoubleHotRolledParallelFlangeChannel:
            case DoubleTaperedFlangeChannel:
            case DoubleWeldedAngle:
            case DoubleHotRolledAngle:
                return BelveZa.Steel.Library.Enums.Table6_4_CrossSectionType.OtherSection;
            
            case TaperedFlangeISection:
                // A tapered or parallel-flange I-section counts as rolled only when its Type is
                // HotRolled; otherwise it breaks out to Unknown.
                if (SteelSection.Type == MiviZo.Steel.Library.Enums.SectionType.HotRolled) return BelveZa.Steel.Library.Enums.Table6_4_CrossSectionType.RolledISection;
                break;

            case ParallelFlangeISection:
                if (SteelSection.Type == MiviZo.Steel.Library.Enums.SectionType.HotRolled) return BelveZa.Steel.Library.Enums.Table6_4_CrossSectionType.RolledISection;
                break;
 
            case WeldedISection:
            case WeldedSinglySymmetricISection:
                return BelveZa.Steel.Library.Enums.Table6_4_CrossSectionType.WeldedISection;
        }

        // Reached by I-shapes whose Type is not HotRolled and by any type not named in the switch.
        return BelveZa.Steel.Library.Enums.Table6_4_CrossSectionType.Unknown;
    }

}
