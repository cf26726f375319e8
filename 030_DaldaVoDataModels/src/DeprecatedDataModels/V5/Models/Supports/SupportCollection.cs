using System;
using System.Collections.Generic;
using System.Linq;

namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Models.Supports
{
    /// <summary>
    /// Supports of one column. Changes to any support are forwarded through the base collection's
    /// event.
    /// </summary>
    internal class SupportCollection : PropertyChangedCollection<Support>
    {
        public SupportCollection()
        {
        }

        public SupportCollection(IEnumerable<Support> supports) : base(supports)
        {
        }

        internal double GetMaxLocation()
        {
            // An empty collection throws instead of returning a default location.
            if (!this.Any()) throw new Exception("The list does not contain any supports");
            return this.Max(item => item.Location);
        }

        internal double GetMinLocation()
        {
            if (!this.Any()) throw new Exception("The list does not contain any supports");
            return this.Min(item => item.Location);
        }

        /// <summary>
        /// Checks if the support is in the collection and that it is unique by location and that the support does have atleast one value that would be anything but free.
        /// </summary>
        public bool IsActive(Support support)
        {
            if (!support.IsActive()) return false;                          //Support has no valid supports;
            if (!Contains(support)) return false;                           //Support is not in the collection
            // Among supports at the same location only the first active one in list order counts. With two
            // active supports at 3.0, the first is active and the second is not. First cannot throw here
            // because Contains has already passed.
            if (!ReferenceEquals(this.First(item => item.Location == support.Location && item.IsActive()), support)) return false;     //Support is not unique
            return true;
        }

        internal IEnumerable<Support> GetAllActiveSupports()
        {
            // Evaluated lazily, so each enumeration checks the supports as they are at that
            // moment.
            return this.Where(item => IsActive(item));
        }
    }
}
