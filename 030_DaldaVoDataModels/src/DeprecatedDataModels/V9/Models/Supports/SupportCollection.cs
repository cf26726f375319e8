using System;
using System.Collections.Generic;
using System.Linq;

namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Supports
{
	internal class SupportCollection : PropertyChangedCollection<Support>
	{
		public SupportCollection()
		{
		}

		public SupportCollection(IEnumerable<Support> supports) : base(supports)
		{

		}
		/// <summary>
		/// Retrieves the maximum location among all supports
		/// </summary>
		internal double GetMaxLocation()
		{
			// Only active supports are considered. This throws when none is active, even if
			// inactive supports are present.
			if (!GetAllActiveSupports().Any()) { throw new Exception("The list does not contain any supports"); }
			return GetAllActiveSupports().Max(item => item.Location);
		}

		/// <summary>
		/// Retrieves the minimum location among all supports
		/// </summary>
		internal double GetMinLocation()
		{
			if (!GetAllActiveSupports().Any()) { throw new Exception("The list does not contain any supports"); }
			return GetAllActiveSupports().Min(item => item.Location);
		}

		/// <summary>
		/// Check if a support is in the collection and if it is active
		/// </summary>
		public bool IsActive(Support support)
		{
			if (!support.IsActive()) { return false; }
			if (!Contains(support)) { return false; }
			// When supports share a location, only the first active one in list order counts. For two active
			// supports at 3.0, only the earlier one is active.
			if (this.First(item => item.Location == support.Location && item.IsActive()) != support) { return false; }

			return true;
		}

		/// <summary>
		/// Retrieves all support in the collection that is active
		/// </summary>
		internal IEnumerable<Support> GetAllActiveSupports()
		{
			// Evaluated lazily, so each enumeration reflects the current state.
			return this.Where(item => IsActive(item));
		}
	}
}
