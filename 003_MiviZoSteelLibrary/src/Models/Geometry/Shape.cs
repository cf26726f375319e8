/*
 * Represents a cross-section as a chain of boundary lines, either filled or a hole, with nested
 * sub-shapes, and computes section properties from them. Each integral-type property sums a
 * per-line integral and negates the sum for a hole. It then adds each sub-shape's own result
 * recursively. The plastic moduli find the equal-area axis by a root search and shift every
 * coordinate so that axis lies at zero. They then integrate |z| or |y| and shift the coordinates
 * back, so the shape is mutated during those calls.
 */
using MathNet.Numerics.RootFinding;
using MiviZo.Steel.Library.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using static System.Math;

namespace MiviZo.Steel.Library.Models.Geometry;
public class Shape
{
	public Shape(List<Line> lines, ShapeType type = ShapeType.Filled, List<Shape>? subShapes = null)
	{
		// The caller's list is stored, not copied. A null sub-shape list becomes empty, so the
		// recursive loops need no null check.
		Lines = lines;
		Type = type;
		if(subShapes != null)
			SubShapes = subShapes;
		else
			SubShapes = [];
	}

	public List<Line> Lines { get; }
	public List<Shape> SubShapes { get; }
	public ShapeType Type { get; }

	internal double A()
	{
		double area = 0;
		foreach (var l in Lines)
			area += l.DoubleIntegralOf1();

		// The Hole sign flip covers only this shape's own lines; sub-shapes are added afterwards
		// and keep their own sign.
		if (Type == ShapeType.Hole)
			area = -area;
		foreach (var s in SubShapes)
			area += s.A();
		return area;
	}
	internal double Sy()
	{
		double area = 0;
		foreach (var l in Lines)
			area += l.DoubleIntegralOfZ();


		if (Type == ShapeType.Hole)
			area = -area;
		foreach (var s in SubShapes)
			area += s.Sy();
		return area;
	}
	internal double Sz()
	{
		double area = 0;
		foreach (var l in Lines)
			area += l.DoubleIntegralOfY();


		if (Type == ShapeType.Hole)
			area = -area;
		foreach (var s in SubShapes)
			area += s.Sz();
		return area;
	}
	internal double Iy()
	{
		double t = 0;
		foreach (var l in Lines)
			t += l.DoubleIntegralOfZSquared();


		if (Type == ShapeType.Hole)
			t = -t;
		foreach (var s in SubShapes)
			t += s.Iy();
		return t;
	}
	internal double Iz()
	{
		double t = 0;
		foreach (var l in Lines)
			t += l.DoubleIntegralOfYSquared();


		if (Type == ShapeType.Hole)
			t = -t;
		foreach (var s in SubShapes)
			t += s.Iz();
		return t;
	}
	internal double Iyz()
	{
		double t = 0;
		foreach (var l in Lines)
			t += l.DoubleIntegralOfYZ();


		if (Type == ShapeType.Hole)
			t = -t;
		foreach (var s in SubShapes)
			t += s.Iyz();
		return t;
	}
	/// <summary>
	/// DoubleIntegralOfAbsZ measures |z| from zero, so the plastic axis must sit at z = 0 during
	/// the call. Moving back by +dz restores the coordinates up to floating-point rounding.
	/// </summary>
	internal double W_ply()
	{
		var dz = GetPlasticNeaturalAxisZ(); 
		MoveCoordinates(0, -dz);
		var ret = DoubleIntegralOfAbsZ();
		MoveCoordinates(0, dz);
		return ret;
	}
	internal double W_plz()
	{
		var dy = GetPlasticNeaturalAxisY();
		MoveCoordinates(-dy, 0);
		var ret = DoubleIntegralOfAbsY();
		MoveCoordinates(dy, 0);
		return ret;
	}

	internal double SurfaceAreaPerUnitLength(bool top, bool right, bool bottom, bool left)
	{
		double surface = 0;
		foreach (var l in Lines.Where(item => item.LineType != LineType.Internal))
		{
			// A corner type counts when either of its sides is requested, yet each line adds its
			// length at most once because the tests are joined by ||. Example: top and right add
			// the ExternalLeftTop, ExternalTop, ExternalTopRight, ExternalRight and
			// ExternalRightBottom lines.
			if (top && (l.LineType == LineType.ExternalLeftTop || l.LineType == LineType.ExternalTop || l.LineType == LineType.ExternalTopRight) ||
				right && (l.LineType == LineType.ExternalTopRight || l.LineType == LineType.ExternalRight || l.LineType == LineType.ExternalRightBottom) ||
				bottom && (l.LineType == LineType.ExternalRightBottom || l.LineType == LineType.ExternalBottom || l.LineType == LineType.ExternalBottomLeft) ||
				left && (l.LineType == LineType.ExternalBottomLeft || l.LineType == LineType.ExternalLeft || l.LineType == LineType.ExternalLeftTop))
				surface += l.Length();
		}
		foreach (var s in SubShapes)
			surface += s.SurfaceAreaPerUnitLength(top, right, bottom, left);
		return surface;
	}

	public double MaxZ()
	{
		// Hole lines count towards the bounds as well. With no lines at all the result stays −∞.
		double ret = double.NegativeInfinity;

		// Covers this shape and its sub-shapes at every level.
		foreach (Shape shape in AllShapes())
			foreach (var l in shape.Lines)
				ret = Max(l.MaxZ(), ret);

		return ret;
	}
	public double MinZ()
	{
		double ret = double.PositiveInfinity;

		foreach (Shape shape in AllShapes())
			foreach (var l in shape.Lines)
				ret = Min(l.MinZ(), ret);

		return ret;
	}
	public double MaxY()
	{
		double ret = double.NegativeInfinity;

		foreach (Shape shape in AllShapes())
			foreach (var l in shape.Lines)
				ret = Max(l.MaxY(), ret);

		return ret;
	}
	public double MinY()
	{
		double ret = double.PositiveInfinity;

		foreach (Shape shape in AllShapes())
			foreach (var l in shape.Lines)
				ret = Min(l.MinY(), ret);

		return ret;
	}

	public double GetDoubleIntegralOfZTimesYSquaredPlusZToThePowerOf3()
	{
		var area = 0d;

		foreach (var l in Lines)
			area += l.GetDoubleIntegralOfZTimesYSquaredPlusZToThePowerOf3();


		if (Type == ShapeType.Hole)
			area = -area;
		foreach (var s in SubShapes)
			area += s.GetDoubleIntegralOfZTimesYSquaredPlusZToThePowerOf3();
		return area;
	}
	public double GetDoubleIntegralOfYTimesYSquaredPlusZToThePowerOf3()
	{
		var area = 0d;

		foreach (var l in Lines)
			area += l.GetDoubleIntegralOfYTimesYSquaredPlusZToThePowerOf3();


		if (Type == ShapeType.Hole)
			area = -area;
		foreach (var s in SubShapes)
			area += s.GetDoubleIntegralOfYTimesYSquaredPlusZToThePowerOf3();

		return area;
	}

	internal double GetAreaAboveZ(double z)
	{
		double area = 0;

		foreach (var l in Lines)
			area += l.GetAreaAboveZ(z);

		if (Type == ShapeType.Hole)
			area = -area;
		foreach (var s in SubShapes)
			area += s.GetAreaAboveZ(z);
		return area;
	}
	internal double GetAreaAboveY(double y)
	{
		double area = 0d;

		foreach (var l in Lines)
			area += l.GetAreaAboveY(y);

		if (Type == ShapeType.Hole)
			area = -area;
		foreach (var s in SubShapes)
			area += s.GetAreaAboveY(y);
		return area;
	}
	internal double DoubleIntegralOfAbsZ()
	{
		var t = 0d;

		foreach (var l in Lines)
			t += l.DoubleIntegralOfAbsZ();

		if (Type == ShapeType.Hole)
			t = -t;
		foreach (var s in SubShapes)
			t += s.DoubleIntegralOfAbsZ();
		return t;
	}
	internal double DoubleIntegralOfAbsY()
	{
		var area = 0d;

		foreach (var l in Lines)
			area += l.DoubleIntegralOfAbsY();

		if (Type == ShapeType.Hole)
			area = -area;
		foreach (var s in SubShapes)
			area += s.DoubleIntegralOfAbsY();
		return area;
	}

	/// <summary>
	/// Sz sums y over the area, so Sz/area is the centroid's y and is passed as the dy argument;
	/// Sy/area is the centroid's z. The centroid ends at (0, 0). An area of 0 makes both shifts
	/// infinite or NaN.
	/// </summary>
	internal void MoveCenterToCentroid()
	{
		var area = A();

		var dz = Sz() / area;
		var dy = Sy() / area;

		MoveCoordinates(-dz, -dy);
	}
	internal Shape MirrorShapeAroundZAxis()
	{
		var lines = new List<Line>();
		foreach (var l in Lines)
			lines.Add(l.MirrorLineAroundZAxis());
		lines.Reverse();
		List<Shape> subShapes = [];
		foreach (var s in this.SubShapes)
			subShapes.Add(s.MirrorShapeAroundZAxis());

		return new Shape(lines, Type, subShapes);
	}

	internal Shape Copy(double dy, double dz)
	{
		// The copy is moved, so this shape keeps its position.
		var shape = Copy();
		shape.MoveCoordinates(dy, dz);
		return shape;
	}

	internal Shape Copy()
	{
		var lines = new List<Line>();
		List<Shape>? subShapes= null;

		foreach (var l in Lines)
			lines.Add(l.Copy());

		// Null is passed when there are no sub-shapes, and the constructor turns it into an empty
		// list.
		if (SubShapes.Any())
		{
			subShapes = new List<Shape>();
			foreach (var s in SubShapes)
				subShapes.Add(s.Copy());
		}

		return new Shape(lines, Type, subShapes);
	}

	/// <summary>
	/// Brent's method searches between MinZ and MaxZ for the z where GetAreaAboveZ equals half of
	/// A(), to 1e-8 within 100 iterations. The success flag is discarded and root is returned
	/// either way.
	/// </summary>
	internal double GetPlasticNeaturalAxisZ() 
	{
		var area = A();
		Func<double, double> f = z => GetAreaAboveZ(z) - area / 2;
		var min = MinZ();
		var max = MaxZ();
		var _  = Brent.TryFindRoot(f,min, max, 1e-8, 100, out var root);
		return root;
	}
	internal double GetPlasticNeaturalAxisY()
	{
		var area = A();
		Func<double, double> f = y => GetAreaAboveY(y) - area / 2;
		var min = MinY();
		var max = MaxY();
		var _ = Brent.TryFindRoot(f, min, max, 1e-8, 100, out var root);
		return root;
	}

	/// <summary>
	/// Distinct coordinates are gathered first, compared by List.Contains through Equals, so an end
	/// point held by two lines moves once and not twice. SetProperties then runs on every line so
	/// derived values, such as an arc's centre, follow the moved points.
	/// </summary>
	private void MoveCoordinates(double dy, double dz)
	{
		var coordinates = new List<Coordinate>();
		List<Line> lines = [];

		foreach (var s in AllShapes())
		{
			foreach (var l in s.Lines)
			{
				lines.Add(l);
				if (!coordinates.Contains(l.Start))
					coordinates.Add(l.Start);
				if (!coordinates.Contains(l.End))
					coordinates.Add(l.End);
			}
		}
		foreach (var c in coordinates)
			c.Move(dy, dz);

		lines.ForEach(item => { item.SetProperties(); return; });
	}

	/// <summary>
	/// Depth-first: a shape comes before its sub-shapes.
	/// </summary>
	private IEnumerable<Shape> AllShapes()
	{
		yield return this;
		foreach (var s in SubShapes)
			foreach (var d in s.AllShapes())
				yield return d;
	}
}
