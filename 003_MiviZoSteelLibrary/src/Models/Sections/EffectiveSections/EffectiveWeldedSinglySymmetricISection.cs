/*
 * Builds the effective cross-section of a welded singly symmetric I-section by cutting rectangles
 * out of the gross shape where plates are not fully kept. The constructor reads, for each of the
 * five plates of the gross section (two top outstands, two bottom outstands, the web), the length
 * kept at each end. Each length comes from a matching effective sub-panel, or is c / 2 when there
 * is none. GetShape turns each plate's shortfall into a rectangular sub-shape. GetStressPoints
 * shifts the gross stress points and pairs them with this section's A, Iy and Iz, and GetSubPanels
 * rebuilds the plates from those points.
 */
using MiviZo.Steel.CrossSectionPropertiesCalculator;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.EffectiveSections.EffectiveSubPanels;
using MiviZo.Steel.Library.Models.Sections.SubPanels;

namespace MiviZo.Steel.Library.Models.Sections.EffectiveSections;

public class EffectiveWeldedSinglySymmetricISection : EffectiveSection
{
    /// <summary>
    /// Throws when any effective sub-panel wraps a sub-panel not found in the section's SubPanels.
    /// An empty list passes and leaves every plate at its default split.
    /// </summary>
    public EffectiveWeldedSinglySymmetricISection(WeldedSinglySymmetricISection section, List<IEffectiveSubPanel> effectiveSubPanels)
        : base(section)
    {
        if (!effectiveSubPanels.TrueForAll(item => section.SubPanels.Contains(item.SubPanel)))
        {
            throw new Exception("Subpanels are not on the section");
        }

        // Find returns the first match, so a later entry for the same plate is ignored. A match
        // that is not an EffectiveOutstandFlange becomes null and falls back to the default. On a
        // left outstand, a2 is the outer (left) end and a1 the end at the web.
        EffectiveOutstandFlange? leftTopFlangeOutstandPanel =
            effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[0]) as EffectiveOutstandFlange;
        if (leftTopFlangeOutstandPanel != null)
        {
            bLeft_LeftTopFlange = leftTopFlangeOutstandPanel.a2;
            bRight_LeftTopFlange = leftTopFlangeOutstandPanel.a1;
        }
        else
        {
            // With no effective panel both ends keep c / 2, so the kept lengths add up to c.
            bLeft_LeftTopFlange =
                ((OutstandFlange)section.SubPanels[0]).c / 2;
            bRight_LeftTopFlange =
                ((OutstandFlange)section.SubPanels[0]).c / 2;
        }
        EffectiveOutstandFlange? rightTopFlangeOutstandPanel =
            effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[1]) as EffectiveOutstandFlange;
        if (rightTopFlangeOutstandPanel != null)
        {
            // Right outstands use the mirrored mapping: a1 is the end at the web (left) and a2 the
            // outer end (right).
            bLeft_RightTopFlange =  rightTopFlangeOutstandPanel.a1;
            bRight_RightTopFlange = rightTopFlangeOutstandPanel.a2;

        }
        else
        {
            bLeft_RightTopFlange = ((OutstandFlange)section.SubPanels[1]). c/2;
            bRight_RightTopFlange = ((OutstandFlange)section.SubPanels[1]). c/2;
        }

        EffectiveOutstandFlange? leftBottomFlangeOutstandPanel =
            effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[2]) as EffectiveOutstandFlange;
        if (leftBottomFlangeOutstandPanel != null)
        {
            bLeft_LeftBottomFlange = leftBottomFlangeOutstandPanel.a2;
            bRight_LeftBottomFlange = leftBottomFlangeOutstandPanel.a1;
        }
        else
        {
            bLeft_LeftBottomFlange =
                ((OutstandFlange)section.SubPanels[2]).c / 2;
            bRight_LeftBottomFlange =
                ((OutstandFlange)section.SubPanels[2]).c / 2;

        }
        EffectiveOutstandFlange? rightBottomFlangeOutstandPanel =
            effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[3]) as EffectiveOutstandFlange;
        if (rightBottomFlangeOutstandPanel != null)
        {
            bLeft_RightBottomFlange = rightBottomFlangeOutstandPanel.a1;
            bRight_RightBottomFlange = rightBottomFlangeOutstandPanel.a2;

        }
        else
        {
            bLeft_RightBottomFlange =
                ((OutstandFlange)section.SubPanels[3]).c / 2;
            bRight_RightBottomFlange = ((OutstandFlange)section.SubPanels[3]).c / 2;
        }
        
        
        // The web is looked up as an EffectiveInternalPart. Its a2 becomes the length kept at the
        // top, next to the top flange, and a1 the length kept at the bottom.
        EffectiveInternalPart? internalPartPanel =
            effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[4]) as EffectiveInternalPart;
        if (internalPartPanel != null)
        {
            bTop_web = internalPartPanel.a2;
            bBottom_web = internalPartPanel.a1;
        }
        else
        {
            bTop_web =
                ((InternalPart)section.SubPanels[4]).c / 2;
            bBottom_web =
                ((InternalPart)section.SubPanels[4]).c / 2;
        }

        
        

    }

    public WeldedSinglySymmetricISection WeldedSinglySymmetricISection => (BaseSection as WeldedSinglySymmetricISection)!;
    /// <summary>
    /// Lengths kept at each end of a plate, measured along the plate: left and right for the
    /// outstands, top and bottom for the web.
    /// </summary>
    public double bLeft_LeftTopFlange { get; }
    public double bRight_LeftTopFlange { get; }
    public double bLeft_RightTopFlange { get; }
    public double bRight_RightTopFlange { get; }
    public double bLeft_LeftBottomFlange { get; }
    public double bRight_LeftBottomFlange { get; }
    public double bLeft_RightBottomFlange { get; }
    public double bRight_RightBottomFlange { get; }
    public double bTop_web { get; }
    public double bBottom_web { get; }

    /// <summary>
    /// Starts from a fresh gross shape. It adds a rectangle for each plate whose kept lengths fall
    /// short of its free length, then recentres the shape and checks its area.
    /// </summary>
    protected override Shape GetShape()
    {
        double bt = WeldedSinglySymmetricISection.bt;
        double bb = WeldedSinglySymmetricISection.bb;
        double tw = WeldedSinglySymmetricISection.tw;
        double tft = WeldedSinglySymmetricISection.tft;
        double tfb = WeldedSinglySymmetricISection.tfb;
        double h = WeldedSinglySymmetricISection.h;

        // Each length must be non-negative and not NaN; the first bad one throws an
        // ArgumentException naming that property.
        if (bLeft_LeftTopFlange < 0 || double.IsNaN(bLeft_LeftTopFlange))
        {
            throw new ArgumentException($"{bLeft_LeftTopFlange} is not a valid input for {nameof(bLeft_LeftTopFlange)}", nameof(bLeft_LeftTopFlange));
        }
        if (bRight_LeftTopFlange < 0 || double.IsNaN(bRight_LeftTopFlange))
        {
            throw new ArgumentException($"{bRight_LeftTopFlange} is not a valid input for {nameof(bRight_LeftTopFlange)}", nameof(bRight_LeftTopFlange));
        }
        if (bLeft_RightTopFlange < 0 || double.IsNaN(bLeft_RightTopFlange))
        {
            throw new ArgumentException($"{bLeft_RightTopFlange} is not a valid input for {nameof(bLeft_RightTopFlange)}", nameof(bLeft_RightTopFlange));
        }
        if (bRight_RightTopFlange < 0 || double.IsNaN(bRight_RightTopFlange))
        {
            throw new ArgumentException($"{bRight_RightTopFlange} is not a valid input for {nameof(bRight_RightTopFlange)}", nameof(bRight_RightTopFlange));
        }
        if (bLeft_LeftBottomFlange < 0 || double.IsNaN(bLeft_LeftBottomFlange))
        {
            throw new ArgumentException($"{bLeft_LeftBottomFlange} is not a valid input for {nameof(bLeft_LeftBottomFlange)}", nameof(bLeft_LeftBottomFlange));
        }
        if (bRight_LeftBottomFlange < 0 || double.IsNaN(bRight_LeftBottomFlange))
        {
            throw new ArgumentException($"{bRight_LeftBottomFlange} is not a valid input for {nameof(bRight_LeftBottomFlange)}", nameof(bRight_LeftBottomFlange));
        }
        if (bLeft_RightBottomFlange < 0 || double.IsNaN(bLeft_RightBottomFlange))
        {
            throw new ArgumentException($"{bLeft_RightBottomFlange} is not a valid input for {nameof(bLeft_RightBottomFlange)}", nameof(bLeft_RightBottomFlange));
        }
        if (bRight_RightBottomFlange < 0 || double.IsNaN(bRight_RightBottomFlange))
        {
            throw new ArgumentException($"{bRight_RightBottomFlange} is not a valid input for {nameof(bRight_RightBottomFlange)}", nameof(bRight_RightBottomFlange));
        }
        if (bTop_web < 0 || double.IsNaN(bTop_web))
        {
            throw new ArgumentException($"{bTop_web} is not a valid input for {nameof(bTop_web)}", nameof(bTop_web));
        }
        if (bBottom_web < 0 || double.IsNaN(bBottom_web))
        {
            throw new ArgumentException($"{bBottom_web} is not a valid input for {nameof(bBottom_web)}", nameof(bBottom_web));
        }
        //throws all necessary exceptions for negative and NaN values
        
        
        
        const string empty = "";


        // A new gross section is built from the same dimensions with an empty name only to take
        // its Shape. The sub-shapes are therefore added to this new object's shape rather than to
        // BaseSection's.
        Shape shape = new WeldedSinglySymmetricISection(h, bt, bb, tw, tft, tfb, empty).Shape;
        
        // These extremes place the plates: the top flange spans maxZ - tft to maxZ, the bottom
        // flange spans minZ to minZ + tfb, and (minY + maxY) / 2 is used as the web centre line.
        double maxZ = shape.MaxZ();
        double minZ = shape.MinZ();
        double maxY = shape.MaxY();
        double minY = shape.MinY();


        List<Shape> subShapes = new List<Shape>();
        // left top flange if not slender
        if (Math.Round(bRight_LeftTopFlange + bLeft_LeftTopFlange , 6) < Math.Round((bt-tw)/2,6))
        {
            // The rectangle starts bLeft in from the flange tip and ends bRight short of the web
            // face. Rounding both sides of the test to 6 decimals keeps a sum equal to the free
            // length, but off by floating error, from cutting a sliver. Example: bt = 200 and tw =
            // 10 give a free length of 95; keeping 40 at the tip and 30 at the web cuts from
            // centre - 60 to centre - 35, which is 25 wide through tft.
            double p1y = (minY + maxY) / 2 - bt / 2 + bLeft_LeftTopFlange;
            double p1z = maxZ - tft;

            double p2y = (minY + maxY) / 2 - tw / 2 - bRight_LeftTopFlange;
            double p2z = maxZ;
            Shape subShape = GetRectangularHole(p1y, p1z, p2y, p2z);
            subShapes.Add(subShape);
        }
        // right top flange if not slender
        if (Math.Round(bRight_RightTopFlange + bLeft_RightTopFlange, 6) < Math.Round((bt-tw)/2,6))
        {
            // Mirror of the left top case: the cut starts bLeft past the right web face and ends
            // bRight short of the tip at centre + bt / 2.
            double p1y = (minY + maxY) / 2 + tw / 2 + bLeft_RightTopFlange;
            double p1z = maxZ - tft;

            double p2y = (minY + maxY) / 2 + bt / 2 - bRight_RightTopFlange;
            double p2z = maxZ;
            Shape subShape = GetRectangularHole(p1y, p1z, p2y, p2z);
            subShapes.Add(subShape);
        }
        // left bottom flange if not slender
        if (Math.Round(bRight_LeftBottomFlange + bLeft_LeftBottomFlange , 6) < Math.Round((bb-tw)/2,6))
        {
            // Bottom outstands use bb and the band from minZ to minZ + tfb, with (bb - tw) / 2 as
            // the free length.
            double p1y = (minY + maxY) / 2 - bb / 2 + bLeft_LeftBottomFlange;
            double p1z = minZ;

            double p2y = (minY + maxY) / 2 - tw / 2 - bRight_LeftBottomFlange;
            double p2z = minZ + tfb;
            Shape subShape = GetRectangularHole(p1y, p1z, p2y, p2z);
            subShapes.Add(subShape);
        }
        // right bottom flange if not slender
        if (Math.Round(bRight_RightBottomFlange + bLeft_RightBottomFlange , 6) < Math.Round((bb-tw)/2,6))
        {
            double p1y = (minY + maxY) / 2 + tw / 2 + bLeft_RightBottomFlange;
            double p1z = minZ;

            double p2y = (minY + maxY) / 2 + bb / 2 - bRight_RightBottomFlange;
            double p2z = minZ + tfb;
            Shape subShape = GetRectangularHole(p1y, p1z, p2y, p2z);
            subShapes.Add(subShape);
        }

        // web
        if (Math.Round(bTop_web + bBottom_web , 6) < Math.Round((h-tfb-tft),6))
        {
            // The web cut spans the full thickness tw, from bBottom above the bottom flange to
            // bTop below the top flange. Example: h = 400 and tft = tfb = 15 leave 370; keeping
            // 120 at the bottom and 100 at the top cuts from minZ + 135 to maxZ - 115, which is
            // 150 tall.
            double p1y = (minY + maxY) / 2 -  tw / 2;
            double p1z = minZ + tfb + bBottom_web;
            
            double p2y = (minY + maxY) / 2 + tw / 2;
            double p2z = maxZ - tft - bTop_web;
            Shape subShape = GetRectangularHole(p1y, p1z, p2y, p2z);
            subShapes.Add(subShape);
        }

        // All cuts are placed using the gross outline's extremes taken before any are added. The
        // shape is then moved so its centroid becomes the centre.
        shape.SubShapes.AddRange(subShapes);
        shape.MoveCenterToCentroid();
        // A 0.1 % margin over the gross area absorbs floating error; any larger area throws.
        if (shape.A() > BaseSection.A*1.001)
        {
            throw new Exception("Area of the effective section is greater than the area of the gross section");
        }
        return shape;
    }
    protected override List<StressPoint> GetStressPoints()
    {
        // Keeps the order and count of the gross stress points. Each point moves by eNz in Y and
        // eNy in Z and takes this section's A, Iy and Iz, while thickness, Omega, It, IOmega, the
        // static moments and the torsion calculator carry over unchanged.
        List<StressPoint> outStressPoints = new();
        foreach(StressPoint stressPoint in BaseSection.StressPoints)
        {
            outStressPoints.Add(new StressPoint(stressPoint.Y + eNz,
                stressPoint.Z + eNy, stressPoint.t, stressPoint.Omega, this.A, this.Iy, this.Iz, stressPoint.It, stressPoint.IOmega, stressPoint.Sy, stressPoint.Sz,
                stressPoint.SOmega, stressPoint.TauMxTCalculator));
        }

        return outStressPoints;
    }

    protected override List<ISubPanel> GetSubPanels()
    {
        
        // Plates are rebuilt from this section's shifted stress points by fixed indexes, so this
        // relies on the gross section's stress point layout. The returned order (top left, top
        // right, bottom left, bottom right, web) matches the indexes 0 to 4 that the constructor
        // reads.
        ISubPanel leftTopFlange =
            new OutstandFlange(WeldedSinglySymmetricISection.tft, StressPoints[1], StressPoints[0]);
        ISubPanel rightTopFlange =
            new OutstandFlange(WeldedSinglySymmetricISection.tft, StressPoints[3], StressPoints[4]);
        ISubPanel internalPart = new InternalPart(WeldedSinglySymmetricISection.tw, StressPoints[11], StressPoints[10]);
        ISubPanel leftBottomFlange =
            new OutstandFlange(WeldedSinglySymmetricISection.tfb, StressPoints[6], StressPoints[5]);
        ISubPanel rightBottomFlange =
            new OutstandFlange(WeldedSinglySymmetricISection.tfb, StressPoints[8], StressPoints[9]);
        return new List<ISubPanel>()
        {
            leftTopFlange,
            rightTopFlange,
            leftBottomFlange,
            rightBottomFlange,
            internalPart
        };
    }

    /// <summary>
    /// Fails when the gross geometry is invalid, when any length rounded to 10 decimals is
    /// negative, or when a plate's two lengths exceed its free length by more than 1e-10. Example:
    /// bt = 200 and tw = 10 allow 95 per top outstand, so 60 + 40 is rejected.
    /// </summary>
    protected override bool GeometryIsValid()
    {
        if (!BaseSection.IsGeometryValid)
        {
            return false;
        }
        // checks for all variables to be non-negative
        if (Math.Round(bLeft_LeftTopFlange,10) < 0 
            || Math.Round(bRight_LeftTopFlange,10) <0 
            || Math.Round(bLeft_RightTopFlange,10) <0 
            || Math.Round(bRight_RightTopFlange,10) <0 
            || Math.Round(bLeft_LeftBottomFlange,10) <0 
            || Math.Round(bRight_LeftBottomFlange,10) <0 
            || Math.Round(bLeft_RightBottomFlange,10) <0 
            || Math.Round(bRight_RightBottomFlange ,10) <0 
            || Math.Round(bBottom_web,10) <0 
            || Math.Round(bTop_web,10) <0)
        {
            return false;
        }
        
        // checks if relation between outstand flange panels is okay
        double webOutstandLength = Math.Round((WeldedSinglySymmetricISection.bt - WeldedSinglySymmetricISection.tw) / 2, 10);
        // The top free length above uses bt; the bottom one uses bb, and the web uses the clear
        // depth between the flanges.
        double bottomWebOutstandLength = Math.Round((WeldedSinglySymmetricISection.bb - WeldedSinglySymmetricISection.tw) / 2, 10);
        double internalPartLength = Math.Round(WeldedSinglySymmetricISection.h - WeldedSinglySymmetricISection.tft - WeldedSinglySymmetricISection.tfb,10);
        if (bLeft_LeftTopFlange+bRight_LeftTopFlange - webOutstandLength > 1e-10
            || bLeft_RightTopFlange+bRight_RightTopFlange - webOutstandLength > 1e-10
        || bLeft_LeftBottomFlange+bRight_LeftBottomFlange - bottomWebOutstandLength > 1e-10
        || bLeft_RightBottomFlange+bRight_RightBottomFlange - bottomWebOutstandLength > 1e-10
        || (bBottom_web+bTop_web)- internalPartLength >1e-10
            )
        {
            return false;
        }
        return true;
    }
}
