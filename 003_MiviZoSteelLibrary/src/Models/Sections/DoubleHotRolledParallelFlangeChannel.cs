/*
 * Models two identical hot-rolled parallel-flange channels placed back to back, with a clear gap
 * of Spacing between their webs. A single HotRolledParallelFlangeChannel supplies the outline, the
 * validity check and the sectorial values. GetShape shifts that outline so its web back sits at
 * Spacing/2, mirrors it to the other side and recentres the pair on its centroid. GetStressPoints
 * then reads coordinates and outline segments from the two resulting sub-shapes, and GetSubPanels
 * picks web and flange panels out of that list by index. Shear areas and the torsional constant
 * come from one lazily created SectionPropertiesService result, and two static parsers rebuild a
 * section from its generated name formats.
 */
using MiviZo.Steel.CrossSectionPropertiesCalculator;
using MiviZo.Steel.CrossSectionPropertiesCalculator.Models;
using MiviZo.Steel.Library.Data;
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Geometry;
using Coordinate = MiviZo.Steel.Library.Models.Geometry.Coordinate;
using MiviZo.Steel.Library.Models.Sections;
using MiviZo.Steel.Library.Models.Sections.SubPanels;
using System;
using System.Collections.Generic;

using MiviZo.Steel.Library.Services;
namespace MiviZo.Steel.Library.Models.Sections
{
    public class DoubleHotRolledParallelFlangeChannel : DoubleSection
    {

		#region Fields

		/// <summary>
		/// Null until the SectonPropertiesResult property is first read, then reused for every
		/// later shear-area and torsion query.
		/// </summary>
		private SectonPropertiesResult _sectonPropertiesResult;
        /// <summary>
        /// Each instance owns its own service object.
        /// </summary>
        private readonly SectionPropertiesService _sectionPropertiesService = new SectionPropertiesService();



		//                          ↓
		//      `──┐        ┌────────────`     ↓ 
		//          r2      |             ↓    
		//      .──┘    ___'__            tf      
		//      │          ↑↑↑                ↓      
		//      │          │││                        
		//      │          │││                        
		//      | →        │││  ↑             
		//      │          │││  h                     ↓
		//      │          │││  ↓                    spacing
		//      │          │││                        ↓
		//      │          │││                        
		//      `──┐       ↓↓↓↓               ↓
		//           r1                       tf
		//          .──┘  ← tw →⟷←  b  ⟷                 


		private double _h;
		private double _b;
		private double _tw;
		private double _tf;
		/// <summary>
		/// Root radius between web and flanges, used as the fillet radius in the cut shapes and to
		/// place points c, f, i and j and their mirrors.
		/// </summary>
		private double _r1;
		private double _r2;
        /// <summary>
        /// Single channel with the same dimensions, created in the constructor and exposed as
        /// BaseSection; its outline, validity and sectorial values drive the whole double section.
        /// </summary>
        private readonly HotRolledParallelFlangeChannel bh;
		#endregion

		#region Constructors

		/// <summary>
		/// The private setters validate the dimensions before any name or base channel is built: h,
		/// b, tw and tf must be positive and finite, r1 and r2 may also be zero, and anything else
		/// throws ArgumentOutOfRangeException.
		/// </summary>
		public DoubleHotRolledParallelFlangeChannel(
			double h = 0.150, double b = 0.100,
			double tw = 0.008,
			double tf = 0.010,
			double r1 = 0.012,
			double r2 = 0.005,
			double spacing = 0.025,
			string name = ""
		) : base(type: SectionType.HotRolled, name: name)
		{
			this.h = h;
			this.b = b;
			this.tw = tw;
			this.tf = tf;
			this.r1 = r1;
			this.r2 = r2;
			this.r2 = r2;
			// Spacing belongs to the base class, and its range is checked only later in
			// GeometryIsValid, where a negative value is invalid and zero is allowed.
			this.Spacing = spacing;
			// A caller-supplied name is kept unchanged, and only a null or empty one triggers the
			// generated form, so GetSection can parse only generated names.
			if (string.IsNullOrEmpty(name))
			{
				// Each dimension is multiplied by 1000 and rounded to five decimals; the defaults
				// give "2x U 150/100/8/10/12/5/25/H", which is exactly the eight slash-separated
				// fields GetSection expects.
				Name = $"2x U {Math.Round(h * 1000, 5)}/{Math.Round(b * 1000, 5)}/" +
					$"{Math.Round(tw * 1000, 5)}/{Math.Round(tf * 1000, 5)}/" +
					$"{Math.Round(r1 * 1000, 5)}/{Math.Round(r2 * 1000, 5)}/" +
					$"{Math.Round(spacing * 1000, 5)}/H";
			}


            // No name is passed, so the base channel generates its own.
            bh = new HotRolledParallelFlangeChannel(h:h,b:b,tw:tw,tf:tf,r1:r1,r2:r2);

		}

		/// <summary>
		/// Chains to the main constructor with the same values as its optional defaults.
		/// </summary>
		public DoubleHotRolledParallelFlangeChannel()
			: this(h: 0.150, b: 0.100, tw: 0.008, tf: 0.010, r1: 0.012, r2: 0.005, spacing: 0.025, name: "")
		{

		}

        /// <summary>
        /// Copies the six dimensions and names the result "2x " + base name + "/" + spacing×1000,
        /// so a spacing of 0.025 gives the suffix "/25", the form GetSectionByStandardSection
        /// parses. The constructor then builds a fresh base channel from the copied numbers instead
        /// of keeping baseSection itself.
        /// </summary>
        public DoubleHotRolledParallelFlangeChannel(
            HotRolledParallelFlangeChannel baseSection,
            double spacing = 0.025
        ) : this(
		  h: baseSection.h,
		  b: baseSection.b,
		  tw: baseSection.tw,
		  tf: baseSection.tf,
		  r1: baseSection.r1,
		  r2: baseSection.r2,
		  spacing: spacing,
          name: $"2x {baseSection.Name}/{spacing * 1000}"
		)
        {

        }

        #endregion

		#region Properties


		/// <summary>
		/// The channels sit side by side, so the pair is as deep as one channel.
		/// </summary>
		public override double Depth { get { return h; } }


		/// <summary>
		/// The dimension setters are private and are called only from the constructor, so the
		/// values are fixed once the object exists.
		/// </summary>
		public double h
		{
			get { return _h; }
			private set
			{
				if (value > 0 && value < double.PositiveInfinity && !double.IsNaN(value))
					_h = value;
				else
					throw new ArgumentOutOfRangeException();
			}
		}

		public double b
		{
			get { return _b; }
			private set
			{
				if (value > 0 && value < double.PositiveInfinity && !double.IsNaN(value))
					_b = value;
				else
					throw new ArgumentOutOfRangeException();
			}
		}

		public double tw
		{
			get { return _tw; }
			private set
			{
				if (value > 0 && value < double.PositiveInfinity && !double.IsNaN(value))
					_tw = value;
				else
					throw new ArgumentOutOfRangeException();
			}
		}

		public double tf
		{
			get { return _tf; }
			private set
			{
				if (value > 0 && value < double.PositiveInfinity && !double.IsNaN(value))
					_tf = value;
				else
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// r1 and r2 accept zero, unlike the four plate dimensions.
		/// </summary>
		public double r1
		{
			get { return _r1; }
			private set
			{
				if (value >= 0 && value < double.PositiveInfinity && !double.IsNaN(value))
					_r1 = value;
				else
					throw new ArgumentOutOfRangeException();
			}
		}
		public double r2
		{
			get { return _r2; }
			private set
			{
				if (value >= 0 && value < double.PositiveInfinity && !double.IsNaN(value))
					_r2 = value;
				else
					throw new ArgumentOutOfRangeException();
			}
		}


		/// <summary>
		/// The pair is a shape plus its mirror image about the z axis, so the product of inertia is
		/// returned as zero rather than computed.
		/// </summary>
		public override double Iyz { get { return 0; } }

		/// <summary>
		/// Both Wagner coefficients are fixed at zero.
		/// </summary>
		public override double StrongAxisWagnerCoefficient { get => 0; }
		public override double WeakAxisWagnerCoefficient { get => 0; }


		
		/// <summary>
		/// Covariant override that returns the channel built in the constructor, so callers get the
		/// concrete channel type.
		/// </summary>
		public override HotRolledParallelFlangeChannel BaseSection { get { return bh; } }


		/// <summary>
		/// Builds the service result on first read and returns the stored object afterwards.
		/// </summary>
		private SectonPropertiesResult SectonPropertiesResult
		{
			get
			{
				if (_sectonPropertiesResult == null)
					_sectonPropertiesResult = GetSectionPropertiesResult();
				return _sectonPropertiesResult;
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Accepts exactly three space-separated tokens, with "2X" and "U" compared
		/// case-insensitively, followed by eight slash fields: seven numbers divided by 1000 and a
		/// final "H". Any mismatch or unparsable number returns null, while a parsed value such as
		/// 0 reaches the constructor and throws there.
		/// </summary>
		internal static DoubleHotRolledParallelFlangeChannel GetSection(string name)
        {
			string[] split = name.Split(' ');
			if (split.Length == 3)
			{
				if (split[0].ToUpper() == "2X" && split[1].ToUpper() == "U")
				{
					split = split[2].Split('/');
					if (split.Length == 8)
					{
						// TryParse without a format provider uses the current culture, as does the
						// interpolated formatting in the constructor.
						if (double.TryParse(split[0], out double h)
							&& double.TryParse(split[1], out double b)
							&& double.TryParse(split[2], out double tw)
							&& double.TryParse(split[3], out double tf)
							&& double.TryParse(split[4], out double r1)
							&& double.TryParse(split[5], out double r2)
							&& double.TryParse(split[6], out double s)
							&& split[7].ToUpper() == "H"
						)
						{
							// No name is passed, so the new section generates its own name from
							// the parsed values.
							return new DoubleHotRolledParallelFlangeChannel(h / 1000, b / 1000, tw / 1000, tf / 1000, r1 / 1000, r2 / 1000, s / 1000);
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Parses "2x &lt;standard name&gt;/&lt;spacing&gt;", looking the name up
		/// case-insensitively in standardSectionData.All. For example, "2x NAME/25" with NAME found
		/// gives a spacing of 0.025. It returns null unless the match is a
		/// HotRolledParallelFlangeChannel and the spacing parses.
		/// </summary>
		internal static DoubleHotRolledParallelFlangeChannel GetSectionByStandardSection(string name, ISectionData standardSectionData)
		{
			string[] split = name.Split(' ');
			if (split.Length == 2)
			{
				if (split[0].ToUpper() == "2X")
				{
					split = split[1].Split('/');
					string standardSection = split[0];
					// Find returns the first item whose name matches, so duplicated names resolve
					// to the earliest entry.
					ISection section = standardSectionData.All.Find(item => item.Name.ToLower() == standardSection.ToLower());
					if (section != null)
					{
						// The length check requires exactly one slash in the second token.
						if (section is HotRolledParallelFlangeChannel hotRolledParallelFlangeChannel && split.Length == 2 && double.TryParse(split[1], out double s))
						{
							return new DoubleHotRolledParallelFlangeChannel(hotRolledParallelFlangeChannel, s / 1000);
						}
					}
				}
			}
			return null;
		}


		/// <summary>
		/// A zero spacing is valid, and only a negative spacing or an invalid base channel fails.
		/// </summary>
		protected override bool GeometryIsValid()
		{
			if (!BaseSection.IsGeometryValid)
			{
				return false;
			}

			if (this.Spacing < 0)
			{
				return false;
			}
			return true;
		}

		protected override Shape GetShape()
		{
			// This is the y shift that moves the base outline's minimum y, the back of its web, to
			// Spacing/2. For example, a MinY of -0.02 and a Spacing of 0.025 give 0.0125 + 0.02 =
			// 0.0325. The shift is negative only when the outline already starts beyond Spacing/2.
			double verticalOffsetNeeded = Spacing / 2- BaseSection.Shape.MinY();
            if (verticalOffsetNeeded < 0)
                throw new InvalidOperationException($"VerticalOffset of '{Spacing}' is not valid for the given BaseSection. It must be greater than or equal to {BaseSection.Shape.MinY()}");

			// Wraps the base outline as a filled shape whose only sub-shape is the base shape,
			// then copies it with the y shift. Only its sub-shapes are carried into the final
			// shape.
			Shape shape = new Shape(BaseSection.Shape.Lines,ShapeType.Filled,new List<Shape>() { BaseSection.Shape }).Copy(verticalOffsetNeeded,0);

			// Mirroring about the z axis puts the left web back at -Spacing/2, so the gap between
			// the webs is Spacing.
			Shape mirroredShape= shape.MirrorShapeAroundZAxis();
			List<Shape> subShapes=new List<Shape>();
			// The order fixes the indices: SubShapes[0] is the right channel and SubShapes[1] the
			// left one, and GetStressPoints relies on this.
			subShapes.AddRange(shape.SubShapes);
			subShapes.AddRange(mirroredShape.SubShapes);

			// The combined shape has no outline lines of its own, so its area comes only from the
			// two sub-shapes.
			Shape ShapeTotal=new Shape(new List<Line>() { }, ShapeType.Filled, subShapes);
            // The mirrored pair already has its centroid at y = 0, so the ±Spacing/2 web positions
            // used in GetStressPoints still hold after recentring.
            ShapeTotal.MoveCenterToCentroid();
			return ShapeTotal;
		}

        /// <summary>
        /// Places the shear centre at the origin, which GetShape makes the centroid.
        /// </summary>
        protected override Coordinate GetSharCenter()
        {
            return new Coordinate(0,0);
        }

		/// <summary>
		/// Builds 11 stress points per channel, 22 in all, in the fixed order a..k then aa..kk.
		/// GetSubPanels addresses them by index (0 = a, 2 = c, 5 = f, 7 = h, 8 = i, 9 = j, plus 11
		/// for the left channel). Each point carries its y and z, the local plate thickness, A, Iy,
		/// Iz, It, Iomega, a sectorial value, and either two zeros or the region beyond a cut
		/// through it.
		/// </summary>
		protected override List<StressPoint> GetStressPoints()
		{
            // GetSw works in the base channel's own coordinates, so every call converts back. The
            // double section's y = sp + tw + r1 becomes min_Child_Y + tw + r1, and sp -
            // min_Child_Y becomes 0.
            SOmegaWeldedChannelCalculator gOmegaCalculator = new SOmegaWeldedChannelCalculator(BaseSection);

			// Bounds of the unshifted base channel; min_Child_Y is the back of its web in its own
			// coordinates.
			double min_Child_Y = BaseSection.Shape.MinY();
			double max_Child_Y = BaseSection.Shape.MaxY();
			double min_Child_Z = BaseSection.Shape.MinZ();
			double max_Child_Z = BaseSection.Shape.MaxZ();

			// Bounds of the recentred pair: max_y is the right flange tips and min_y the left
			// ones.
			double min_y = Shape.MinY();
			double max_y = Shape.MaxY();
			double min_z = Shape.MinZ();
			double max_z = Shape.MaxZ();

			// One shear-stress calculator is shared by all 22 points.
			ITauMxTCalculator calculator = ITauMxTCalculator.Create(this);

            // Half the gap: the right web back lies at y = sp and the left one at y = -sp.
            double sp=(Spacing / 2);



#region Part 1:
			// Shape Part 1
			Shape shape = this.Shape.SubShapes[0];

            // a. Right-Top
            double a_Top=max_z;
            // Point a is the top tip of the right flange; its sectorial value is taken tf/2 below
            // the top face, at mid-thickness.
            double swTop1 = gOmegaCalculator.GetSw(max_Child_Y, a_Top- tf/2);
            // A free tip cuts nothing off, so two zeros take the place of a cut-off shape.
            StressPoint a_stressPoint = new StressPoint(max_y, a_Top, tf, double.NaN, A, Iy, Iz, It, Iomega,0,0,swTop1, calculator);

            // b. Right-Top
            double b3_Top_Y= -min_Child_Y+sp;

            // Point b sits at sp - min_Child_Y, the image of the base channel's y = 0; for
            // example, sp 0.0125 and min_Child_Y -0.02 give 0.0325.
            double b_Top = max_z;
            double swTop2 = gOmegaCalculator.GetSw(0, b_Top - tf / 2);

            Coordinate B1=new Coordinate(b3_Top_Y,b_Top), B2 = new Coordinate(b3_Top_Y, b_Top-tf);
            // The region beyond a vertical cut at b runs along the top face to the end of outline
            // segment 1, around the tip through segments 2 and 3, down to B2 and back along the
            // cut. The segment indices follow the base channel's outline order.
            Shape bShape = new Shape(new List<Line>()
            {
                new StraightLine(B1, shape.Lines[1].End,LineType.ExternalTop),
                shape.Lines[2],
                shape.Lines[3],
                new StraightLine(shape.Lines[3].End,B2,LineType.ExternalRight),
                new StraightLine(B2,B1,LineType.Internal),
            });
            StressPoint b_stressPoint =new  StressPoint(b3_Top_Y, b_Top, tf, double.NaN, A, Iy, Iz, It, Iomega, bShape, calculator, swTop2);


            // c. Right-Top
            double c_Top_Y= sp+tw+r1;
            // Point c is where the top root fillet meets the flange, tw + r1 out from the web
            // back.
            double c_Top = max_z;
            double swTop3 = gOmegaCalculator.GetSw(min_Child_Y + tw + r1, c_Top - tf / 2);

            Coordinate C1 = new Coordinate(c_Top_Y, c_Top), C2 = new Coordinate(c_Top_Y, c_Top - tf);
            Shape cShape = new Shape(new List<Line>()
            {
                new StraightLine(C1, shape.Lines[1].End,LineType.ExternalTop),
                shape.Lines[2],
                shape.Lines[3],
                new StraightLine(shape.Lines[3].End,C2,LineType.ExternalRight),
                new StraightLine(C2,C1,LineType.Internal),
            });
            StressPoint c_stressPoint =new  StressPoint(c_Top_Y, c_Top, tf, double.NaN, A, Iy, Iz, It, Iomega,cShape, calculator, swTop3);


            // d. Right-Top
            double d_Mid_Y = sp;
            // Point d lies on the web back at top-face level, but its sectorial value uses the web
            // centre line, min_Child_Y + tw/2.
            double d_Mid = max_z;
            double swTop4 = gOmegaCalculator.GetSw(min_Child_Y+tw/2, d_Mid-tf/2);

            // D1 is the 45° point on the top root fillet centred at (sp + tw + r1, max_z - tf -
            // r1). With r1 = 0.012, cos(π/4)·r1 ≈ 0.00849, so D1 lies that far toward the web and
            // toward the flange from the centre.
            Coordinate D1 = new Coordinate(d_Mid_Y + tw + r1 - Math.Cos(Math.PI / 4) * r1, d_Mid- tf - r1+Math.Cos(Math.PI / 4) * r1 );
            // The cut runs from segment 4's end along the fillet arc to D1, then straight back to
            // segment 1's start, enclosing the whole top flange.
            Shape dShape = new Shape(new List<Line>()
            {
                shape.Lines[1],
                shape.Lines[2],
                shape.Lines[3],
                shape.Lines[4],
                new PositiveArc(shape.Lines[4].End,D1,r1,LineType.Internal),
                new StraightLine(D1,shape.Lines[1].Start,LineType.Internal),
            });
            StressPoint d_stressPoint = new StressPoint(d_Mid_Y, d_Mid, tf, double.NaN, A, Iy, Iz, It, Iomega, dShape, calculator,swTop4);


            // e. Right-Bot
            double e_Bot_Y = sp;
            // Point e mirrors d on the bottom flange, with its sectorial value taken tf/2 above
            // the bottom face.
            double e_Bot = min_z;
            double swBot1 = gOmegaCalculator.GetSw(min_Child_Y + tw / 2, e_Bot + tf / 2);

            // E1 is the 45° point on the bottom root fillet centred at (sp + tw + r1, min_z + tf +
            // r1).
            Coordinate E1 = new Coordinate(e_Bot_Y + tw + r1 - Math.Cos(Math.PI / 4) * r1, e_Bot + tf + r1 - Math.Cos(Math.PI / 4) * r1);
            Shape eShape = new Shape(new List<Line>()
            {
                new StraightLine(shape.Lines[11].End,E1,LineType.Internal),
                new NegativeArc(E1,shape.Lines[8].Start,r1,LineType.Internal),
                shape.Lines[8],
                shape.Lines[9],
                shape.Lines[10],
                shape.Lines[11],
            });
            StressPoint e_stressPoint = new StressPoint(e_Bot_Y, e_Bot, tf, double.NaN, A, Iy, Iz, It, Iomega, eShape, calculator, swBot1);


            // f. Right-Bot
            double f_Bot_Y = sp + tw + r1;
            // Point f mirrors c on the bottom flange.
            double f_Bot = min_z;
            double swBot2 = gOmegaCalculator.GetSw(min_Child_Y + tw + r1, f_Bot + tf / 2);

            // F1 and F2 span the flange thickness at f; the region runs from this cut along
            // segments 9 and 10 to the tip and back along the bottom face.
            Coordinate F1 = new Coordinate(f_Bot_Y, f_Bot), F2 = new Coordinate(f_Bot_Y, f_Bot + tf);
            Shape fShape = new Shape(new List<Line>()
            {
                new StraightLine(F1, F2,LineType.Internal),
                new StraightLine(F1,F2,LineType.ExternalLeft),
                new StraightLine(F2,shape.Lines[8].End,LineType.ExternalRight),
                shape.Lines[9],
                shape.Lines[10],
                new StraightLine(shape.Lines[10].End,F1,LineType.ExternalBottom),
            });
            StressPoint f_stressPoint = new StressPoint(f_Bot_Y, f_Bot, tf, double.NaN, A, Iy, Iz, It, Iomega, fShape, calculator, swBot2);


            // g. Right-Bot
            double g_Bot_Y = sp - min_Child_Y;
            // Point g mirrors b on the bottom flange.
            double g_Bot = min_z;
            double swBot3 = gOmegaCalculator.GetSw(0, g_Bot + tf / 2);

            Coordinate G1 = new Coordinate(g_Bot_Y, g_Bot), G2 = new Coordinate(g_Bot_Y, g_Bot + tf);
            Shape gShape = new Shape(new List<Line>()
            {
                new StraightLine(G1, G2,LineType.Internal),
                new StraightLine(G1,G2,LineType.ExternalLeft),
                new StraightLine(G2,shape.Lines[8].End,LineType.ExternalRight),
                shape.Lines[9],
                shape.Lines[10],
                new StraightLine(shape.Lines[10].End,G1,LineType.ExternalBottom),
            });
            StressPoint g_stressPoint = new StressPoint(g_Bot_Y, g_Bot, tf, double.NaN, A, Iy, Iz, It, Iomega, gShape, calculator, swBot3);


            // h. Right-Bot
            double h_Bot = min_z;
            // Point h is the bottom flange tip, again with zeros in place of a shape.
            double swBot4 = gOmegaCalculator.GetSw(max_Child_Y, h_Bot + tf / 2);
            StressPoint h_stressPoint = new StressPoint(max_y, h_Bot, tf, double.NaN, A, Iy, Iz, It, Iomega, 0, 0, swBot4, calculator);


            // i. Right-Mid (web top)
            double i_Mid_Y = sp;
            // Point i is the top of the straight web, below the flange and fillet. It uses
            // thickness tw, and its region is everything above a cut across the web there.
            double i_Mid = max_z - tf - r1;
            double swMid1 = gOmegaCalculator.GetSw(min_Child_Y + tw / 2, i_Mid);

            Coordinate I1 = new Coordinate(i_Mid_Y, i_Mid);
            Shape iShape = new Shape(new List<Line>()
            {
                new StraightLine(I1,shape.Lines[1].Start,LineType.ExternalLeft),
                shape.Lines[1],
                shape.Lines[2],
                shape.Lines[3],
                shape.Lines[4],
                shape.Lines[5],
                new StraightLine(shape.Lines[5].End,I1,LineType.Internal),
            });
            StressPoint i_stressPoint = new StressPoint(i_Mid_Y, i_Mid, tw, double.NaN, A, Iy, Iz, It, Iomega, iShape, calculator, swMid1);


            // j. Right-Mid (web bottom)
            double j_Mid_Y = sp;
            // Point j mirrors i at the bottom of the straight web, enclosing the bottom flange and
            // fillet.
            double j_Mid = min_z + tf + r1;
            double swMid2 = gOmegaCalculator.GetSw(min_Child_Y + tw / 2, j_Mid);

            Coordinate J1 = new Coordinate(j_Mid_Y, j_Mid);
            Shape jShape = new Shape(new List<Line>()
            {
                new StraightLine(shape.Lines[0].Start,J1,LineType.ExternalLeft),
                new StraightLine(J1,shape.Lines[7].Start,LineType.Internal),
                shape.Lines[7],
                shape.Lines[8],
                shape.Lines[9],
                shape.Lines[10],
                shape.Lines[11],
            });
            StressPoint j_stressPoint = new StressPoint(j_Mid_Y, j_Mid, tw, double.NaN, A, Iy, Iz, It, Iomega, jShape, calculator, swMid2);


            // k. Right-Mid (web centre)
            double k_Mid_Y = sp;
            // Point k is midway between the pair's extreme z values. K1 is on the web back and K2
            // is tw further in, and the cut from K2 to K1 closes off the upper half of the
            // channel.
            double k_Mid = (max_z + min_z) / 2;
            double swMid3 = gOmegaCalculator.GetSw(min_Child_Y + tw / 2, k_Mid);

            Coordinate K1 = new Coordinate(k_Mid_Y, k_Mid), K2 = new Coordinate(k_Mid_Y + tw, k_Mid);
            Shape kShape = new Shape(new List<Line>()
            {
                new StraightLine(K1,shape.Lines[1].Start,LineType.ExternalLeft),
                shape.Lines[1],
                shape.Lines[2],
                shape.Lines[3],
                shape.Lines[4],
                shape.Lines[5],
                new StraightLine(shape.Lines[5].End,K2,LineType.ExternalRight),
                new StraightLine(K2,K1,LineType.Internal),
            });
            StressPoint k_stressPoint = new StressPoint(k_Mid_Y, k_Mid, tw, double.NaN, A, Iy, Iz, It, Iomega, kShape, calculator, swMid3);
#endregion

			// Shape Part 2
			shape = this.Shape.SubShapes[1];



			#region Part 2:
			// aa. Left-Top
			StressPoint aa_stressPoint = new StressPoint(min_y, a_Top, tf, double.NaN, A, Iy, Iz, It, Iomega, 0, 0, swTop1, calculator);

			// bb. Left-Top
			double bb_Top_Y = -sp + min_Child_Y;
			// The left-hand points mirror the right ones: y changes sign, z is reused, and the
			// sectorial values computed for the right channel are passed unchanged.
			double bb_Top = b_Top;

            // The left channel's outline is indexed from the end of its line list (Count-2,
            // Count-4, …) rather than with the indices used on the right.
            Coordinate BB1 = new Coordinate(bb_Top_Y, bb_Top), BB2 = new Coordinate(bb_Top_Y, bb_Top - tf);
			Shape bbShape = new Shape(new List<Line>()
			{
				new StraightLine(BB1, BB2,LineType.Internal),
				new StraightLine(BB2, shape.Lines[shape.Lines.Count-4].Start,LineType.ExternalRight),
				shape.Lines[shape.Lines.Count-4],
				shape.Lines[shape.Lines.Count-3],
				new StraightLine(shape.Lines[shape.Lines.Count-2].Start,BB1,LineType.ExternalTop),
			});
            StressPoint bb_stressPoint = new StressPoint(bb_Top_Y, bb_Top, tf, double.NaN, A, Iy, Iz, It, Iomega, bbShape, calculator, swTop2);


			// cc. Left-Top
			double cc_Top_Y = -sp - tw - r1;
			// Point cc mirrors c, tw + r1 to the left of the left web back.
			double cc_Top = c_Top;

            Coordinate CC1 = new Coordinate(cc_Top_Y, cc_Top), CC2 = new Coordinate(cc_Top_Y, cc_Top - tf);
            Shape ccShape = new Shape(new List<Line>()
			{
				new StraightLine(CC1, CC2,LineType.Internal),
                new StraightLine(CC2, shape.Lines[shape.Lines.Count-4].Start,LineType.ExternalRight),
				shape.Lines[shape.Lines.Count-4],
				shape.Lines[shape.Lines.Count-3],
				new StraightLine(shape.Lines[shape.Lines.Count-2].Start,CC1,LineType.ExternalTop),
			});
            StressPoint cc_stressPoint = new StressPoint(cc_Top_Y, cc_Top, tf, double.NaN, A, Iy, Iz, It, Iomega, ccShape, calculator, swTop3);


			// dd. Left-Top
			double dd_Top_Y = -sp;
			double dd_Top = d_Mid;

            // DD1 mirrors D1: the y terms change sign and the z terms stay the same.
            Coordinate DD1 = new Coordinate(dd_Top_Y - tw - r1 + Math.Cos(Math.PI / 4) * r1, dd_Top - tf - r1 + Math.Cos(Math.PI / 4) * r1);
            Shape ddShape = new Shape(new List<Line>()
			{
				new StraightLine(shape.Lines[shape.Lines.Count-2].End,DD1,LineType.Internal),
				new PositiveArc(DD1,shape.Lines[shape.Lines.Count-5].Start,r1,LineType.Internal),
				shape.Lines[shape.Lines.Count-5],
				shape.Lines[shape.Lines.Count-4],
				shape.Lines[shape.Lines.Count-3],
				shape.Lines[shape.Lines.Count-2],
			});
            StressPoint dd_stressPoint = new StressPoint(dd_Top_Y, dd_Top, tf, double.NaN, A, Iy, Iz, It, Iomega, ddShape, calculator,swTop4);


            // ee. Left-Bot
            double ee_Bot_Y = -sp;
            double ee_Bot = e_Bot;

            // EE1 mirrors E1 on the left bottom fillet, with y terms reversed in the same way.
            Coordinate EE1 = new Coordinate(ee_Bot_Y - tw - r1 + Math.Cos(Math.PI / 4) * r1, ee_Bot + tf + r1 - Math.Cos(Math.PI / 4) * r1);
            Shape eeShape = new Shape(new List<Line>()
            {
                shape.Lines[shape.Lines.Count-12],
                shape.Lines[shape.Lines.Count-11],
                shape.Lines[shape.Lines.Count-10],
                shape.Lines[shape.Lines.Count-9],
                new NegativeArc(shape.Lines[shape.Lines.Count-9].End,EE1,r1,LineType.Internal),
                new StraightLine(EE1,shape.Lines[shape.Lines.Count-12].Start,LineType.Internal),
            });
            StressPoint ee_stressPoint = new StressPoint(ee_Bot_Y, ee_Bot, tf, double.NaN, A, Iy, Iz, It, Iomega, eeShape, calculator, swBot1);


            // ff. Left-Bot
            double ff_Bot_Y = -sp - tw - r1;
            // Point ff mirrors f on the left bottom flange.
            double ff_Bot = f_Bot;

            Coordinate FF1 = new Coordinate(ff_Bot_Y, ff_Bot), FF2 = new Coordinate(ff_Bot_Y, ff_Bot + tf);
            Shape ffShape = new Shape(new List<Line>()
            {
                new StraightLine(FF1,shape.Lines[shape.Lines.Count-11].Start,LineType.ExternalBottom),
                shape.Lines[shape.Lines.Count-11],
                shape.Lines[shape.Lines.Count-10],
                new StraightLine(shape.Lines[shape.Lines.Count-9].Start,FF2,LineType.ExternalRight),
                new StraightLine(FF2,FF1,LineType.ExternalLeft),
                new StraightLine(FF2,FF1,LineType.Internal),
            });
            StressPoint ff_stressPoint = new StressPoint(ff_Bot_Y, ff_Bot, tf, double.NaN, A, Iy, Iz, It, Iomega, ffShape, calculator, swBot2);


            // gg. Left-Bot
            double gg_Bot_Y = -sp + min_Child_Y;
            // Point gg mirrors g at the image of the base channel's y = 0 on the left.
            double gg_Bot = g_Bot;

            Coordinate GG1 = new Coordinate(gg_Bot_Y, gg_Bot), GG2 = new Coordinate(gg_Bot_Y, gg_Bot + tf);
            Shape ggShape = new Shape(new List<Line>()
            {
                new StraightLine(GG1,shape.Lines[shape.Lines.Count-11].Start,LineType.ExternalBottom),
                shape.Lines[shape.Lines.Count-11],
                shape.Lines[shape.Lines.Count-10],
                new StraightLine(shape.Lines[shape.Lines.Count-9].Start,GG2,LineType.ExternalRight),
                new StraightLine(GG2,GG1,LineType.ExternalLeft),
                new StraightLine(GG2,GG1,LineType.Internal),
            });
            StressPoint gg_stressPoint = new StressPoint(gg_Bot_Y, gg_Bot, tf, double.NaN, A, Iy, Iz, It, Iomega, ggShape, calculator, swBot3);


            // hh. Left-Bot
            StressPoint hh_stressPoint = new StressPoint(min_y, h_Bot, tf, double.NaN, A, Iy, Iz, It, Iomega, 0, 0, swBot4, calculator);


            // ii. Left-Mid (web top)
            double ii_Mid_Y = -sp;
            // Point ii mirrors i on the left web.
            double ii_Mid = i_Mid;

            Coordinate II1 = new Coordinate(ii_Mid_Y, ii_Mid);
            Shape iiShape = new Shape(new List<Line>()
            {
                new StraightLine(II1,shape.Lines[shape.Lines.Count-6].Start,LineType.Internal),
                shape.Lines[shape.Lines.Count-6],
                shape.Lines[shape.Lines.Count-5],
                shape.Lines[shape.Lines.Count-4],
                shape.Lines[shape.Lines.Count-3],
                shape.Lines[shape.Lines.Count-2],
                new StraightLine(shape.Lines[shape.Lines.Count-2].End,II1,LineType.ExternalLeft),
            });
            StressPoint ii_stressPoint = new StressPoint(ii_Mid_Y, ii_Mid, tw, double.NaN, A, Iy, Iz, It, Iomega, iiShape, calculator, swMid1);


            // jj. Left-Mid (web bottom)
            double jj_Mid_Y = -sp;
            // Point jj mirrors j on the left web.
            double jj_Mid = j_Mid;

            Coordinate JJ1 = new Coordinate(jj_Mid_Y, jj_Mid);
            Shape jjShape = new Shape(new List<Line>()
            {
                shape.Lines[shape.Lines.Count-12],
                shape.Lines[shape.Lines.Count-11],
                shape.Lines[shape.Lines.Count-10],
                shape.Lines[shape.Lines.Count-9],
                shape.Lines[shape.Lines.Count-8],
                new StraightLine(shape.Lines[shape.Lines.Count-8].End,JJ1,LineType.Internal),
                new StraightLine(JJ1,shape.Lines[shape.Lines.Count-1].End,LineType.ExternalLeft),
            });
            StressPoint jj_stressPoint = new StressPoint(jj_Mid_Y, jj_Mid, tw, double.NaN, A, Iy, Iz, It, Iomega, jjShape, calculator, swMid2);


            // kk. Left-Mid (web centre)
            double kk_Mid_Y = -sp;
            double kk_Mid = k_Mid;

            // KK2 lies tw to the left of KK1, on the left web's inner face.
            Coordinate KK1 = new Coordinate(kk_Mid_Y, kk_Mid), KK2 = new Coordinate(kk_Mid_Y - tw, kk_Mid);
            Shape kkShape = new Shape(new List<Line>()
            {
                new StraightLine(KK1,KK2,LineType.Internal),
                new StraightLine(KK2,shape.Lines[shape.Lines.Count-6].Start,LineType.ExternalRight),
                shape.Lines[shape.Lines.Count-6],
                shape.Lines[shape.Lines.Count-5],
                shape.Lines[shape.Lines.Count-4],
                shape.Lines[shape.Lines.Count-3],
                shape.Lines[shape.Lines.Count-2],
                new StraightLine(shape.Lines[shape.Lines.Count-2].End,KK1,LineType.ExternalLeft),
			});
            StressPoint kk_stressPoint = new StressPoint(kk_Mid_Y, kk_Mid, tw, double.NaN, A, Iy, Iz, It, Iomega, kkShape, calculator, swMid3);
            #endregion

            // The order of this list defines the indices that GetSubPanels uses.
            return new List<StressPoint>() {
                a_stressPoint,
                b_stressPoint,
                c_stressPoint,
                d_stressPoint,
                e_stressPoint,
                f_stressPoint,
                g_stressPoint,
                h_stressPoint,
                i_stressPoint,
                j_stressPoint,
                k_stressPoint,

				aa_stressPoint,
				bb_stressPoint,
				cc_stressPoint,
				dd_stressPoint,
				ee_stressPoint,
				ff_stressPoint,
				gg_stressPoint,
				hh_stressPoint,
				ii_stressPoint,
				jj_stressPoint,
				kk_stressPoint
			};
		}

		/// <summary>
		/// Shear areas come from the cached service result, not from the shape.
		/// </summary>
		protected override double GetStrongAxisShearArea()
		{
			return SectonPropertiesResult.StrongAxisShearArea;
		}

		protected override double GetWeakAxisShearArea()
		{
			return SectonPropertiesResult.WeakAxisShearArea;
		}

		/// <summary>
		/// Builds six panels, three per channel. Each web runs between its web-bottom and web-top
		/// points (indices 9 and 8, or 20 and 19) as an internal part. Each flange runs from its
		/// root point to its tip (2→0, 5→7, 13→11, 16→18) as an outstand.
		/// </summary>
		protected override List<ISubPanel> GetSubPanels()
		{
			InternalPart a = new InternalPart(tw, StressPoints[9], StressPoints[8]);
			OutstandFlange b = new OutstandFlange(tf, StressPoints[2], StressPoints[0]);
			OutstandFlange c = new OutstandFlange(tf, StressPoints[5], StressPoints[7]);


			InternalPart d = new InternalPart(tw, StressPoints[20], StressPoints[19]);
			OutstandFlange e = new OutstandFlange(tf, StressPoints[13], StressPoints[11]);
			OutstandFlange f = new OutstandFlange(tf, StressPoints[16], StressPoints[18]);

			return new List<ISubPanel>() { a, b, c, d, e, f };
		}

		/// <summary>
		/// The torsional constant also comes from the cached service result.
		/// </summary>
		protected override double GetTorsionalConstant()
		{
			return SectonPropertiesResult.TorsionalConstant;
		}

		private SectonPropertiesResult GetSectionPropertiesResult()
		{
			// The service receives h, b, tw, tf and Spacing; the radii are not among its inputs.
			SectonPropertiesResult sectonPropertiesResult = _sectionPropertiesService.DoubleWeldedChannel(_h, _b, _tw, _tf, Spacing);
			return sectonPropertiesResult;
		}

		#endregion

	}
}
