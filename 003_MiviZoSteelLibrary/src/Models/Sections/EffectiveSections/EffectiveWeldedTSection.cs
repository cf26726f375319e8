/*
 * Builds the effective cross-section of a welded T-section: one top flange split into two
 * outstands, plus a web running down to the bottom edge. The constructor takes the lengths kept at
 * each end of the three plates from matching effective sub-panels, or c / 2 when there is none.
 * GetShape cuts rectangles from a fresh gross shape where those lengths fall short of a plate's
 * free length, then recentres the shape. GetStressPoints and GeometryIsValid follow the same
 * pattern as the I-section.
 */
using MiviZo.Steel.CrossSectionPropertiesCalculator;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.EffectiveSections.EffectiveSubPanels;
using MiviZo.Steel.Library.Models.Sections.SubPanels;

namespace MiviZo.Steel.Library.Models.Sections.EffectiveSections;

public class EffectiveWeldedTSection : EffectiveSection
{
    /// <summary>
    /// Any wrapped sub-panel not in the section throws. Find takes the first match per plate, and a
    /// missing or differently typed match leaves c / 2 at both ends. Index 2, the web, is looked up
    /// as an EffectiveOutstandFlange.
    /// </summary>
    public EffectiveWeldedTSection(WeldedTSection section, List<IEffectiveSubPanel> effectiveSubPanels)
        : base(section)
    {
        if (!effectiveSubPanels.TrueForAll(item => section.SubPanels.Contains(item.SubPanel)))
        {
            throw new Exception("Subpanels are not on the section");
        }

        EffectiveOutstandFlange? leftFlangeOutstandPanel =
            effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[0]) as EffectiveOutstandFlange;
        if (leftFlangeOutstandPanel != null)
        {
            // For the left flange, a2 is the outer (left) end and a1 the end at the web.
            bLeftFlange_Left = leftFlangeOutstandPanel.a2;
            bLeftFlange_Right = leftFlangeOutstandPanel.a1;
        }
        else
        {
            bLeftFlange_Left = ((OutstandFlange)section.SubPanels[0]).c / 2;
            bLeftFlange_Right = ((OutstandFlange)section.SubPanels[0]).c / 2;
        }

        EffectiveOutstandFlange? rightFlangeOutstandPanel =
            effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[1]) as EffectiveOutstandFlange;
        if (rightFlangeOutstandPanel != null)
        {
            // For the right flange, a2 is the outer (right) end and a1 the end at the web.
            bRightFlange_Right = rightFlangeOutstandPanel.a2;
            bRightFlange_Left = rightFlangeOutstandPanel.a1;
        }
        else
        {
            bRightFlange_Right = ((OutstandFlange)section.SubPanels[1]).c / 2;
            bRightFlange_Left = ((OutstandFlange)section.SubPanels[1]).c / 2;
        }


        EffectiveOutstandFlange? webOutstandPanel =
            effectiveSubPanels.Find(item => item.SubPanel == section.SubPanels[2]) as EffectiveOutstandFlange;
        if (webOutstandPanel != null)
        {
            // For the web, a2 is kept at the bottom (minZ) and a1 at the top next to the flange.
            // This is the reverse of the I-section's web mapping.
            bWeb_Bottom = webOutstandPanel.a2;
            bWeb_Top = webOutstandPanel.a1;
        }
        else
        {
            bWeb_Bottom = ((OutstandFlange)section.SubPanels[2]).c / 2;
            bWeb_Top = ((OutstandFlange)section.SubPanels[2]).c / 2;
        }
    }

    /// <summary>
    /// Throws when BaseSection is not a WeldedTSection, instead of returning null.
    /// </summary>
    public WeldedTSection WeldedTSection
    {
        get
        {
            if (BaseSection is WeldedTSection result)
            {
                return result;
            }
            throw new Exception("Invalid base section");
        }
    }
    public double bLeftFlange_Right { get; }
    public double bLeftFlange_Left { get; }
    public double bRightFlange_Right { get; }
    public double bRightFlange_Left { get; }
    public double bWeb_Top { get; }
    public double bWeb_Bottom { get; }

    /// <summary>
    /// Follows the I-section's scheme with one flange of thickness tf and a web that reaches minZ
    /// with no bottom flange.
    /// </summary>
    protected override Shape GetShape()
    {
        double tf = WeldedTSection.FlangeThickness;
        double tw = WeldedTSection.WebThickness;
        double w = WeldedTSection.Width;
        double h = WeldedTSection.Depth;

        if (bLeftFlange_Right < 0 || double.IsNaN(bLeftFlange_Right))
        {
            throw new ArgumentException($"{bLeftFlange_Right} is not a valid input for {nameof(bLeftFlange_Right)}", nameof(bLeftFlange_Right));
        }
        if (bLeftFlange_Left < 0 || double.IsNaN(bLeftFlange_Left))
        {
            throw new ArgumentException($"{bLeftFlange_Left} is not a valid input for {nameof(bLeftFlange_Left)}", nameof(bLeftFlange_Left));
        }
        if (bRightFlange_Right < 0 || double.IsNaN(bRightFlange_Right))
        {
            throw new ArgumentException($"{bRightFlange_Right} is not a valid input for {nameof(bRightFlange_Right)}", nameof(bRightFlange_Right));
        }
        if (bRightFlange_Left < 0 || double.IsNaN(bRightFlange_Left))
        {
            throw new ArgumentException($"{bRightFlange_Left} is not a valid input for {nameof(bRightFlange_Left)}", nameof(bRightFlange_Left));
        }
        if (bWeb_Top < 0 || double.IsNaN(bWeb_Top))
        {
            throw new ArgumentException($"{bWeb_Top} is not a valid input for {nameof(bWeb_Top)}", nameof(bWeb_Top));
        }
        if (bWeb_Bottom < 0 || double.IsNaN(bWeb_Bottom))
        {
            throw new ArgumentException($"{bWeb_Bottom} is not a valid input for {nameof(bWeb_Bottom)}", nameof(bWeb_Bottom));
        }
        //throws all necessary exceptions for negative and NaN values

        Shape shape = new WeldedTSection(h, w, tf, tw, "").Shape;

        double maxZ = shape.MaxZ();
        double minZ = shape.MinZ();
        double maxY = shape.MaxY();
        double minY = shape.MinY();


        List<Shape> subShapes = new List<Shape>();
        // left flange
        if (Math.Round(bLeftFlange_Right + bLeftFlange_Left,6) < Math.Round((w - tw) / 2,6))
        {
            // The left cut is measured from minY, the flange tip, rather than from the centre
            // line. Example: w = 150 and tw = 10 give a free length of 70; keeping 20 at the tip
            // and 30 at the web cuts from minY + 20 to minY + 40, which is 20 wide.
            double p1y = minY + bLeftFlange_Left;
            double p1z = maxZ - tf;
            
            double p2y = (minY + maxY) / 2 - tw / 2 - bLeftFlange_Right;
            double p2z = maxZ;
            Shape subShape = GetRectangularHole(p1y, p1z, p2y, p2z);
            subShapes.Add(subShape);
        }

        // right flange
        if (Math.Round(bRightFlange_Right + bRightFlange_Left,6) < Math.Round((w - tw) / 2,6))
        {
            // The right cut runs from bLeft past the web face to bRight short of maxY.
            double p1y = (minY + maxY) / 2 + tw / 2+ bRightFlange_Left;
            double p1z = maxZ - tf;

            double p2y = maxY - bRightFlange_Right;
            double p2z = maxZ;
            Shape subShape = GetRectangularHole(p1y, p1z, p2y, p2z);
            subShapes.Add(subShape);
        }

        // web
        if (Math.Round(bWeb_Top + bWeb_Bottom,6) < Math.Round(h-tf,6))
        {
            // The web's clear length is h - tf. The cut runs from bWeb_Bottom above minZ to
            // bWeb_Top below the flange.
            double p1y = (minY + maxY) / 2 - tw / 2;
            double p1z = minZ + bWeb_Bottom;
            
            double p2y = (minY + maxY) / 2 + tw / 2;
            double p2z = maxZ - tf-bWeb_Top;
            Shape subShape = GetRectangularHole(p1y, p1z, p2y, p2z);
            subShapes.Add(subShape);
        }


        // The shape is recentred on its centroid, and an area more than 0.1 % above the gross area
        // throws.
        shape.SubShapes.AddRange(subShapes);
        shape.MoveCenterToCentroid();
        if (shape.A() > BaseSection.A*1.001)
        {
            throw new Exception("Area of the effective section is greater than the area of the gross section");
        }
        return shape;
    }
    protected override List<StressPoint> GetStressPoints()
    {
        // Copies the gross stress points in order, shifting each by eNz in Y and eNy in Z and
        // using this section's A, Iy and Iz.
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
        
        // Plates are rebuilt from the gross section's own sub-panels, reusing their stress points,
        // so they do not carry the shift applied in GetStressPoints. The web is also an
        // OutstandFlange, and the order matches indexes 0 to 2 read by the constructor.
        ISubPanel leftFlange =
            new OutstandFlange(WeldedTSection.FlangeThickness, ((OutstandFlange)WeldedTSection.SubPanels[0]).StressPoint1, ((OutstandFlange)WeldedTSection.SubPanels[0]).StressPoint2);
        ISubPanel rightFlange =
            new OutstandFlange(WeldedTSection.FlangeThickness, ((OutstandFlange)WeldedTSection.SubPanels[1]).StressPoint1, ((OutstandFlange)WeldedTSection.SubPanels[1]).StressPoint2);
        ISubPanel internalPart = new OutstandFlange(WeldedTSection.WebThickness, ((OutstandFlange)WeldedTSection.SubPanels[2]).StressPoint1, ((OutstandFlange)WeldedTSection.SubPanels[2]).StressPoint2);

        return new List<ISubPanel>()
        {
            leftFlange,
            rightFlange,
            internalPart
        };
    }

    /// <summary>
    /// Rejects invalid gross geometry, negative lengths, and plate sums that exceed the free
    /// lengths, comparing both sides rounded to 10 decimals. The free lengths are (w - tw) / 2 per
    /// flange and h - tf for the web, with no extra 1e-10 allowance.
    /// </summary>
    protected override bool GeometryIsValid()
    {
        if (!BaseSection.IsGeometryValid)
        {
            return false;
        }
        // checks for all variables to be non-negative
        if (Math.Round(bLeftFlange_Right, 10) < 0 
            || Math.Round(bLeftFlange_Left, 10) <0 
            || Math.Round(bRightFlange_Right, 10) <0 
            || Math.Round(bRightFlange_Left, 10) <0 
            || Math.Round(bWeb_Top, 10) <0 
            || Math.Round(bWeb_Bottom, 10) <0)
        {
            return false;
        }
        
        // checks if relation is okay
        double depthToOutstandFlange = Math.Round((WeldedTSection.Depth )- WeldedTSection.FlangeThickness, 10);
        double widthToFlangeOutstand = Math.Round((WeldedTSection.Width - WeldedTSection.WebThickness)/2,10);
        if (Math.Round(bLeftFlange_Right + bLeftFlange_Left, 10) > widthToFlangeOutstand
            || Math.Round(bRightFlange_Right + bRightFlange_Left, 10) > widthToFlangeOutstand
            || Math.Round(bWeb_Top + bWeb_Bottom, 10) > depthToOutstandFlange
            )
        {
            return false;
        }
        return true;
    }
}
