/*
 * A collection of supports that adds queries over its active members. A support is active when it
 * reports itself active, is in the collection and is the first member at its location. The min and
 * max location queries look only at active supports and throw when there are none.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace DaldaVo.Library.Models.Supports
{
    public class SupportCollection : PropertyChangedCollection<Support>
    {
        public SupportCollection() : base()
        {
        }

        public SupportCollection(IEnumerable<Support> supports) : base(supports)
        {
        }


        internal double GetMaxLocation()
        {
            // GetAllActiveSupports is lazy, so this check and the Max call each run the full
            // activity test again.
            if (!GetAllActiveSupports().Any())
                throw new Exception("The list does not contain any supports");
            double max = GetAllActiveSupports().Max(item => item.Location);
            return max;
        }

        internal double GetMinLocation()
        {
            if (!GetAllActiveSupports().Any())
                throw new Exception("The list does not contain any supports");
            double min = GetAllActiveSupports().Min(item => item.Location);
            return min;
        }

        public bool IsActive(Support support)
        {
            if (!support.IsActive())
                return false;
            if (!Contains(support))
                return false;
            // Uses exact double equality, so if A and then B are both at 2.0, A is active and B is
            // skipped.
            if (this.First(item => item.Location == support.Location) != support)
                return false;
            return true;
        }

        internal IEnumerable<Support> GetAllActiveSupports()
        {
            IEnumerable<Support> activeSupports = this.Where(item => IsActive(item));
            return activeSupports;
        }
    }
}
