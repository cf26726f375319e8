/*
 * Contract that pairs an element with its destabilizing distributed loads and gives its internal
 * forces at a position x along it.
 */
using System.Collections.Generic;
using MelsaBex.Library.Models.Loads;

namespace MelsaBex.Library.Models
{
	public interface IElementNonLinearSettings
	{
		public Element Element { get; }

		public IEnumerable<DistributedDestabilizingElementLoad> DestabilizingElementLoads { get; }

		/// <summary>
		/// Each of these getters takes a position x along the element and returns one internal
		/// force component there.
		/// </summary>
		public double GetStrongAxisBendingMoment(double x);

		public double GetWeakAxisBendingMoment(double x);

		public double GetNormalForce(double x);

		public double GetStrongAxisShearForce(double x);

		public double GetWeakAxisShearForce(double x);

	}
}
