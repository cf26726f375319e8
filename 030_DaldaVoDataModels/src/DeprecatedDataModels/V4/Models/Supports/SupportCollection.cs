using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Models.Supports
{
    internal class SupportCollection : PropertyChangedCollection<Support>
    {
        public SupportCollection() : base() { }

        public SupportCollection(IEnumerable<Support> supports) : base(supports) { }

        internal double GetMaxLocation()
        {
            // An empty collection throws here instead of letting Max or Min fail on an empty
            // sequence.
            if (!this.Any()) throw new Exception("The list does not contain any supports");
            return this.Max(item => item.Location);
        }

        internal double GetMinLocation()
        {
            if (!this.Any()) throw new Exception("The list does not contain any supports");
            return this.Min(item => item.Location);
        }

        /// <summary>
        /// A support counts only if it is active in itself and is the first active one in list order at
        /// its exact location. Example: two active supports at 3.0 give one active support, the one
        /// listed earlier.
        /// </summary>
        public bool IsActive(Support support)
        {
            if (!support.IsActive()) return false;
            else if (!Contains(support)) return false;
            else if (this.First(item => item.Location == support.Location && item.IsActive()) != support) return false;
            else return true;
        }

        internal IEnumerable<Support> GetAllActiveSupports()
        {
            // This is evaluated lazily, so each enumeration checks the supports as they are at
            // that moment.
            return this.Where(item => IsActive(item));
        }
    }
}
