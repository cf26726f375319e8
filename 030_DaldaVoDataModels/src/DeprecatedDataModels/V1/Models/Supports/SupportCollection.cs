using System.Linq;

namespace DaldaVo.DataModels.DeprecatedDataModels.V1.Models.Supports
{
    /// <summary>
    /// Supports along the column; several may share a location.
    /// </summary>
    internal class SupportCollection : PropertyChangedCollection<Support>
    {
        public SupportCollection()
        {

        }

        public SupportCollection(IEnumerable<Support> supports) : base(supports)
        {

        }
        /// <summary>
        /// Throws when empty rather than returning a default location.
        /// </summary>
        internal double GetMaxLocation()
        {
            if (!this.Any()) throw new Exception("The list does not contain any supports");
            return this.Max(item => item.Location);
        }

        internal double GetMinLocation()
        {
            if (!this.Any()) throw new Exception("The list does not contain any supports");
            return this.Min(item => item.Location);
        }

        /// <summary>
        /// Only the first active support at a location counts, so later duplicates at the same
        /// location are ignored. This compares locations with exact double equality.
        /// </summary>
        internal bool IsActive(Support support)
        {
            if (!support.IsActive()) return false;
            else if (!Contains(support)) return false;
            else if (this.First(item => item.Location == support.Location && item.IsActive()) != support) return false;
            else return true;
        }

        /// <summary>
        /// Lazily evaluated, so the result reflects the collection at the time it is enumerated.
        /// </summary>
        internal IEnumerable<Support> GetAllActiveSupports()
        {
            return this.Where(item => IsActive(item));
        }
    }

}
