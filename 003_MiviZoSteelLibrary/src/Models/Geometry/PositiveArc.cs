/*
 * Models a boundary segment that follows the upper half of a circle of the given radius between
 * two points in the y–z plane, and supplies the per-segment values a cross-section needs.
 * SetProperties derives the circle centre (a, b) from the end points and the radius. Every
 * integral, bound and intersection reads that centre, so SetProperties must run again whenever the
 * end points move. Each integral covers the region between the arc and z = 0 over the arc's
 * y-span. Low-order integrands use closed forms and the cubic ones use a nested Simpson rule. A
 * NaN centre makes the length and integral methods return 0.
 */
using MathNet.Numerics.Integration;
using MathNet.Numerics.RootFinding;
using MiviZo.Steel.Library.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using static System.Math;

namespace MiviZo.Steel.Library.Models.Geometry;
public class PositiveArc : Line
{
	public PositiveArc(Coordinate start, Coordinate end, double radius, LineType lineType) :base(start, end, lineType)
	{
		Radius = radius;
		SetProperties();
	}

	public double Radius { get; }
	/// <summary>
	/// Centre of the circle: a is its y and b is its z. Both are NaN when the radius is shorter
	/// than half the chord or the end points coincide.
	/// </summary>
	private double a { get; set; }
	private double b { get; set; }

	/*https://en.wikipedia.org/wiki/Circular_segment */
	internal override double Length()
	{
		if(double.IsNaN(a) || double.IsNaN(b)) 
			return 0;

		// d is the distance from the chord midpoint to the centre and s is the sagitta, so s +
		// c²/(4s) is the diameter and the result is diameter·asin(c/diameter). Example: Start (-1,
		// 0), End (1, 0), R = 1 gives d = 0, c = 2, s = 1 and length 2·asin(1) = π.
		double d = Sqrt(Pow((Start.y + End.y)/2 - a, 2) + Pow((Start.z + End.z) / 2 - b, 2));
		double chordLength = 2*Radius*Sqrt(1 - Pow(d / Radius, 2));
		double s = Radius - Sqrt(Pow(Radius, 2) - Pow(chordLength, 2) / 4);
		return Asin(chordLength / (s + Pow(chordLength, 2) / (4 * s))) * (s + Pow(chordLength, 2) / (4 * s));
	}

	internal override double MaxZ()
	{
		// The circle's top point (a, b + R) lies on the arc only when a falls inside the arc's
		// y-range; otherwise the higher end point is the maximum.
		if(double.IsNaN(b) || a < MinY() || a > MaxY())
			return Max(Start.z, End.z);

		return b + Radius;
	}
	internal override double MinZ()
	{
		// The upper half-circle is concave in y, so its lowest point over the y-range is an end
		// point.
		return Min(Start.z, End.z);
	}
	internal override double MaxY()
	{
		return Max(Start.y, End.y);
	}
	internal override double MinY()
	{
		return Min(Start.y, End.y);
	}

	/// <summary>
	/// Returns ∫ GetZ(y) dy from yStart to yEnd using the antiderivative b·y + ((y − a)·√(R² − (y −
	/// a)²) + R²·asin((y − a)/R))/2. Missing bounds default to Start.y and End.y, so an arc running
	/// towards smaller y gives a negative value.
	/// </summary>
	internal override double DoubleIntegralOf1(double yStart = double.NaN, double yEnd = double.NaN)
	{
		if(double.IsNaN(a) || double.IsNaN(b)) 
			return 0;

		if (double.IsNaN(yStart))
			yStart = Start.y;

		if (double.IsNaN(yEnd))
			yEnd = End.y;

		// Asin and Sqrt arguments are rounded to 10 decimals, so end-point rounding error such as
		// a ratio of 1.0000000000001 or a radicand of −1e-14 yields asin(1) or √0 instead of NaN.
		return
			(Pow(Radius, 2) * Asin(Round((yEnd - a) / Radius, 10)) +
			(yEnd - a) * Sqrt(Round(-Pow(yEnd, 2) + 2 * a * yEnd + Pow(Radius, 2) - Pow(a, 2), 10)) +
			2 * b * yEnd +
			-Pow(Radius, 2) * Asin(Round((yStart - a) / Radius, 10)) +
			(a - yStart) * Sqrt(Round(- Pow(yStart, 2) + 2 * a * yStart + Pow(Radius, 2) - Pow(a, 2), 10)) -
			2 * b * yStart) / 2;
	}
	/// <summary>
	/// Computes ∫ GetZ(y)²/2 dy, the integral of z over the region under the arc; equal bounds
	/// return 0 at once.
	/// </summary>
	internal override double DoubleIntegralOfZ(double yStart = double.NaN, double yEnd = double.NaN)
	{
		if (double.IsNaN(yStart))
			yStart = Start.y;

		if(double.IsNaN(yEnd))
			yEnd = End.y;

		if(yStart == yEnd || double.IsNaN(a) || double.IsNaN(b))
			return 0;

		return (
			3 * b * Pow(Radius, 2) * Asin(Round((yEnd - a) / Radius, 10)) +
			3 * b * (yEnd - a) * Sqrt(Round(-(yEnd - Radius - a) * (yEnd + Radius - a), 10)) -
			Pow(yEnd, 3) +
			3 * a * Pow(yEnd, 2) +
			3 * (Pow(Radius, 2) + Pow(b, 2) - Pow(a, 2)) * yEnd +
			-3 * b * Pow(Radius, 2) * Asin(Round((yStart - a) / Radius, 10)) +
			-3 * b * (yStart - a) * Sqrt(Round(-(yStart - Radius - a) * (yStart + Radius - a), 10)) +
			Pow(yStart, 3) +
			-3 * a * Pow(yStart, 2) +
			-3 * (Pow(Radius, 2) + Pow(b, 2) - Pow(a, 2)) * yStart) / 6;
	}
	/// <summary>
	/// Computes ∫ y·GetZ(y) dy as the antiderivative at yEnd minus the antiderivative at yStart.
	/// </summary>
	internal override double DoubleIntegralOfY(double yStart = double.NaN, double yEnd = double.NaN)
	{
		if (double.IsNaN(yStart))
			yStart = Start.y;

		if (double.IsNaN(yEnd))
			yEnd = End.y;

		if(double.IsNaN(a) || double.IsNaN(b))
			return 0;

		return (
			3 * a * Pow(Radius, 2) * Asin(Round((yEnd - a) / Radius, 10))
			+ Sqrt(Round(-Pow(yEnd, 2) + 2 * a * yEnd + Pow(Radius, 2) - Pow(a, 2), 10))
			* (2 * Pow(yEnd, 2) - a * yEnd - 2 * Pow(Radius, 2) - Pow(a, 2)) + 3 * b * Pow(yEnd, 2)
			) / 6
			- (
			3 * a * Pow(Radius, 2) * Asin(Round((yStart - a) / Radius, 10))
			+ Sqrt(Round(-Pow(yStart, 2) + 2 * a * yStart + Pow(Radius, 2) - Pow(a, 2), 10))
			* (2 * Pow(yStart, 2) - a * yStart - 2 * Pow(Radius, 2) - Pow(a, 2))
			+ 3 * b * Pow(yStart, 2)
			) / 6;
	}

	/// <summary>
	/// Unlike the methods above, the z², y² and yz integrals take no bounds and always run from
	/// Start.y to End.y. This one computes ∫ GetZ(y)³/3 dy; the y² and yz forms below integrate
	/// y²·GetZ(y) and y·GetZ(y)²/2.
	/// </summary>
	internal override double DoubleIntegralOfZSquared()
	{
		if (double.IsNaN(a) || double.IsNaN(b))
			return 0;

		return (3 * Pow(Radius, 2) * (Pow(Radius, 2) + 4 * Pow(b, 2)) * Asin(Round((End.y - a) / Radius, 10)) -
			(End.y - a) * Sqrt(Round(-(End.y - Radius - a) * (End.y + Radius - a), 10)) * (2 * Pow(End.y - a, 2) - 5 * Pow(Radius, 2) - 12 * Pow(b, 2)) -
			8 * b * Pow(End.y, 3) + 8 * b*(3 * Pow(Radius, 2) + Pow(b, 2) - 3 * Pow(a, 2))*End.y -
			3 * Pow(Radius, 2)*(Pow(Radius, 2) + 4 * Pow(b, 2))*Asin(Round((Start.y - a) / Radius, 10)) +
			(Start.y - a)*Sqrt(Round(-(Start.y - Radius - a) * (Start.y + Radius - a), 10))*(2 * Pow(Start.y - a, 2) - 5 * Pow(Radius, 2) - 12 * Pow(b, 2)) +
			8 * (b*Pow(Start.y, 3) - b*(3 * Pow(Radius, 2) + Pow(b, 2) - 3 * Pow(a, 2))*Start.y)) / 24
			+ a * b*Pow(End.y, 2) - a * b*Pow(Start.y, 2);
	}
	internal override double DoubleIntegralOfYSquared()
	{
		if (double.IsNaN(a) ||  double.IsNaN(b))
			return 0;

		return ((3*Pow(Radius, 4) + 12 * Pow(a, 2) * Pow(Radius, 2)) * Asin(Round((End.y - a) / Radius,10)) +
			Sqrt(Round(-Pow(End.y, 2) + 2*a * End.y + Pow(Radius, 2) - Pow(a, 2), 10)) * (
			6 * Pow(End.y, 3) -
			2 * a * Pow(End.y, 2) +
			(-3 * Pow(Radius, 2) - 2 * Pow(a, 2))*End.y -
			13*a*Pow(Radius,2) - 2 * Pow(a, 3)) +
			8 * b*Pow(End.y, 3)
			)/24 -
			((3 * Pow(Radius, 4) + 12 * Pow(a, 2) * Pow(Radius, 2))*Asin(Round((Start.y - a) / Radius, 10)) +
			Sqrt(Round(-Pow(Start.y, 2) + 2 * a * Start.y + Pow(Radius, 2) - Pow(a, 2), 10)) *
			(6 * Pow(Start.y, 3) - 2*a* Pow(Start.y, 2) - (3 * Pow(Radius, 2) + 2 * Pow(a, 2))*Start.y - 13*a*Pow(Radius,2) - 2 * Pow(a, 3)) +
			8*b*Pow(Start.y, 3))/24;
	}
	internal override double DoubleIntegralOfYZ()
	{
		if (double.IsNaN(a) || double.IsNaN(b))
			return 0;

		return  a * b * Pow(Radius, 2) * Asin(Round((End.y - a) / Radius, 10))/2 -
			Pow(End.y, 4) / 8 +
			a * Pow(End.y, 3) / 3 +
			(Pow(Radius, 2) + Pow(b, 2) - Pow(a, 2)) * Pow(End.y, 2) / 4 +
			b * Sqrt(Round(-(End.y - Radius - a) * (End.y + Radius - a), 10)) * ((End.y - a) * (2 * End.y + a) - 2 * Pow(Radius, 2)) / 6 -
			a * b * Pow(Radius, 2) * Asin(Round((Start.y - a) / Radius, 10))/2 +
			Pow(Start.y, 4) / 8 -
			a * Pow(Start.y, 3) / 3 -
			(Pow(Radius, 2) + Pow(b, 2) - Pow(a, 2)) * Pow(Start.y, 2) / 4 -
			b * Sqrt(Round(-(Start.y - Radius - a) * (Start.y + Radius - a), 10)) *((Start.y - a) * (2 * Start.y + a) - 2 * Pow(Radius, 2)) / 6;
	}

	/// <summary>
	/// The centre lies at distance √(R² − (c/2)²) from the chord midpoint along the unit normal
	/// (Start.z − End.z, End.y − Start.y)/c. The sign follows the direction of travel, so the
	/// centre falls below the chord whenever the end points differ in y. Example: Start (0, 0), End
	/// (2, 0), R = √2 gives a = 1, b = −1.
	/// </summary>
	internal override void SetProperties()
	{
		double yValueOfMiddleOfChord = (Start.y + End.y) / 2;
		double zValueOfMiddleOfChord = (Start.z + End.z) / 2;
		double chordLength = Sqrt(Pow(End.y - Start.y, 2) + Pow(End.z - Start.z, 2));
		if (Start.y > End.y)
		{
			a = yValueOfMiddleOfChord + (Sqrt(Pow(Radius, 2) - Pow(chordLength / 2, 2))) * ((Start.z - End.z) / chordLength);
			b = zValueOfMiddleOfChord + (Sqrt(Pow(Radius, 2) - Pow(chordLength / 2, 2))) * ((End.y - Start.y) / chordLength);
		}
		else
		{
			a = yValueOfMiddleOfChord - (Sqrt(Pow(Radius, 2) - Pow(chordLength / 2, 2))) * ((Start.z - End.z) / chordLength);
			b = zValueOfMiddleOfChord - (Sqrt(Pow(Radius, 2) - Pow(chordLength / 2, 2))) * ((End.y - Start.y) / chordLength);
		}
	}

	/// <summary>
	/// Below b the upper half-circle has no points, and above b + R both roots are NaN. Roots
	/// outside the arc's y-range are dropped. At z = b + R both roots equal a, so that y is added
	/// twice.
	/// </summary>
	internal override List<double> GetIntersectionsWithHoizontalLine(double z = 0)
	{
		List<double> ret = new List<double>();
		if (z < b)
			return ret;
		double intersection1 = -Sqrt(-Pow(b - z, 2) + Pow(Radius, 2)) + a;
		double intersection2 = Sqrt(-Pow(b - z, 2) + Pow(Radius, 2)) + a;

		if (!double.IsNaN(intersection1) && intersection1 <= MaxY() && intersection1 >= MinY())
			ret.Add(intersection1);

		if (!double.IsNaN(intersection2) && intersection2 <= MaxY() && intersection2 >= MinY())
			ret.Add(intersection2);

		return ret;
	}
	internal override double GetZ(double y)
	{
		return b + Sqrt(Pow(Radius, 2) - Pow(y - a, 2));
	}
	/// <summary>
	/// Takes the right half of the circle when Start lies higher than End, and the left half
	/// otherwise.
	/// </summary>
	internal override double GetY(double z)
	{
		double y;

		if (Start.z > End.z)
			y = a + Sqrt(Pow(Radius, 2) - Pow(z - b, 2));
		else
			y = a - Sqrt(Pow(Radius, 2) - Pow(z - b, 2));

		return y;
	}
	internal override double GetDoubleIntegralOfZTimesYSquaredPlusZToThePowerOf3()
	{
		double y1 = Start.y;
		double y2 = End.y;

		return DoubleIntegral((y, z) => z * (Pow(y, 2) + Pow(z, 2)), y1, y2);

	}
	internal override double GetDoubleIntegralOfYTimesYSquaredPlusZToThePowerOf3()
	{
		double y1 = Start.y;
		double y2 = End.y;

		return DoubleIntegral((y, z) => y * (Pow(y, 2) + Pow(z, 2)), y1, y2);
	}

	/// <summary>
	/// New Coordinate objects stop the copy from sharing end points with this arc; the constructor
	/// recomputes the centre.
	/// </summary>
	internal override Line Copy()
	{
		Coordinate newStart = new Coordinate(Start.y, Start.z);
		Coordinate newEnd = new Coordinate(End.y, End.z);
		return new PositiveArc(newStart, newEnd, Radius,LineType);
	}

	/// <summary>
	/// Composite Simpson rules with 6 intervals are nested: the inner one runs over z from 0 to
	/// GetZ(y) and the outer one over y. A NaN result, for example from a NaN centre, becomes 0.
	/// </summary>
	private double DoubleIntegral(Func<double, double, double> functionOfYAndZ, double? y1 = null, double? y2 = null)
	{
		if (y1 == null)
			y1 = Start.y;

		if (y2 == null)
			y2 = End.y;

		double integral = SimpsonRule.IntegrateComposite(y =>
			SimpsonRule.IntegrateComposite(z => functionOfYAndZ(y, z), 0, GetZ(y), 6), y1.Value, y2.Value, 6);
		if (double.IsNaN(integral))
			return 0;
		return integral;
	}
}
