/*
 * Supplies a fixed table of hot-rolled square hollow sections. The table is exposed as a list
 * through ISectionData and tagged with a catalog value through ISectionCatalogData. Nothing is
 * cached or shared between calls: each read of All builds every section object anew from literal
 * values. There is therefore no required call order. Callers that filter, sort or change the
 * returned list work on their own copy, and each entry in it is a separate object.
 */
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.Library.Data
{
	/// <summary>
	/// Implements both interfaces so one object can serve callers that need only the section list
	/// and callers that also group data by catalog. It declares no constructor, so it has C#'s
	/// default public parameterless one.
	/// </summary>
	public class HotRolledSquareHollowSectionDataTibnor : ISectionCatalogData, ISectionData
	{
		/// <summary>
		/// Returns an enum constant, so unlike All it allocates nothing on each read.
		/// </summary>
		public SectionCatalog Catalogs => SectionCatalog.Tibnor;
		/// <summary>
		/// Rows run in ascending order of the first argument, and within one first argument in
		/// ascending order of the second. In every row the first two arguments times 1000 give the
		/// numbers in the label: 0.0400 and 0.0030 give SHS40x3.0. The third argument is always 1.5
		/// times the second (0.0063 gives 0.00945, 0.0125 gives 0.01875), and the fourth equals the
		/// second. A new row that keeps these patterns and this order matches the rest of the
		/// table.
		/// </summary>
		public List<ISection> All
		{
			get
			{
				// Each access constructs a new list and new section objects, so two reads never
				// return the same instances. A caller that reads this often can keep one result
				// rather than rebuild the whole table each time.
				return new List<ISection>
				{
					new HotRolledSquareHollowSection(0.0400, 0.0030, 0.0045, 0.0030, "SHS40x3.0/H"),
					new HotRolledSquareHollowSection(0.0400, 0.0040, 0.0060, 0.0040, "SHS40x4.0/H"),
					new HotRolledSquareHollowSection(0.0500, 0.0030, 0.0045, 0.0030, "SHS50x3.0/H"),
					new HotRolledSquareHollowSection(0.0500, 0.0040, 0.0060, 0.0040, "SHS50x4.0/H"),
					new HotRolledSquareHollowSection(0.0500, 0.0050, 0.0075, 0.0050, "SHS50x5.0/H"),
					new HotRolledSquareHollowSection(0.0600, 0.0030, 0.0045, 0.0030, "SHS60x3.0/H"),
					new HotRolledSquareHollowSection(0.0600, 0.0040, 0.0060, 0.0040, "SHS60x4.0/H"),
					new HotRolledSquareHollowSection(0.0600, 0.0050, 0.0075, 0.0050, "SHS60x5.0/H"),
					new HotRolledSquareHollowSection(0.0700, 0.0036, 0.0054, 0.0036, "SHS70x3.6/H"),
					new HotRolledSquareHollowSection(0.0700, 0.0040, 0.0060, 0.0040, "SHS70x4.0/H"),
					new HotRolledSquareHollowSection(0.0700, 0.0050, 0.0075, 0.0050, "SHS70x5.0/H"),
					new HotRolledSquareHollowSection(0.0800, 0.0036, 0.0054, 0.0036, "SHS80x3.6/H"),
					new HotRolledSquareHollowSection(0.0800, 0.0040, 0.0060, 0.0040, "SHS80x4.0/H"),
					new HotRolledSquareHollowSection(0.0800, 0.0050, 0.0075, 0.0050, "SHS80x5.0/H"),
					new HotRolledSquareHollowSection(0.0800, 0.0063, 0.00945, 0.0063, "SHS80x6.3/H"),
					new HotRolledSquareHollowSection(0.0800, 0.00710, 0.01065, 0.0071, "SHS80x7.1/H"),
					new HotRolledSquareHollowSection(0.0900, 0.0036, 0.0054, 0.0036, "SHS90x3.6/H"),
					new HotRolledSquareHollowSection(0.0900, 0.0040, 0.0060, 0.0040, "SHS90x4.0/H"),
					new HotRolledSquareHollowSection(0.0900, 0.0050, 0.0075, 0.0050, "SHS90x5.0/H"),
					new HotRolledSquareHollowSection(0.0900, 0.0063, 0.00945, 0.0063, "SHS90x6.3/H"),
					new HotRolledSquareHollowSection(0.1000, 0.0040, 0.0060, 0.0040, "SHS100x4.0/H"),
					new HotRolledSquareHollowSection(0.1000, 0.0050, 0.0075, 0.0050, "SHS100x5.0/H"),
					new HotRolledSquareHollowSection(0.1000, 0.0063, 0.00945, 0.0063, "SHS100x6.3/H"),
					new HotRolledSquareHollowSection(0.1000, 0.0080, 0.0120, 0.0080, "SHS100x8.0/H"),
					new HotRolledSquareHollowSection(0.1000, 0.0100, 0.0150, 0.0100, "SHS100x10.0/H"),
					new HotRolledSquareHollowSection(0.1200, 0.0045, 0.00675, 0.0045, "SHS120x4.5/H"),
					new HotRolledSquareHollowSection(0.1200, 0.0050, 0.0075, 0.0050, "SHS120x5.0/H"),
					new HotRolledSquareHollowSection(0.1200, 0.0063, 0.00945, 0.0063, "SHS120x6.3/H"),
					new HotRolledSquareHollowSection(0.1200, 0.0080, 0.0120, 0.0080, "SHS120x8.0/H"),
					new HotRolledSquareHollowSection(0.1200, 0.0100, 0.0150, 0.0100, "SHS120x10.0/H"),
					new HotRolledSquareHollowSection(0.1400, 0.0050, 0.0075, 0.0050, "SHS140x5.0/H"),
					new HotRolledSquareHollowSection(0.1400, 0.0063, 0.00945, 0.0063, "SHS140x6.3/H"),
					new HotRolledSquareHollowSection(0.1400, 0.0080, 0.0120, 0.0080, "SHS140x8.0/H"),
					new HotRolledSquareHollowSection(0.1400, 0.0100, 0.0150, 0.0100, "SHS140x10.0/H"),
					new HotRolledSquareHollowSection(0.1500, 0.0050, 0.0075, 0.0050, "SHS150x5.0/H"),
					new HotRolledSquareHollowSection(0.1500, 0.0063, 0.00945, 0.0063, "SHS150x6.3/H"),
					new HotRolledSquareHollowSection(0.1500, 0.0080, 0.0120, 0.0080, "SHS150x8.0/H"),
					new HotRolledSquareHollowSection(0.1500, 0.0100, 0.0150, 0.0100, "SHS150x10.0/H"),
					new HotRolledSquareHollowSection(0.1600, 0.0063, 0.00945, 0.0063, "SHS160x6.3/H"),
					new HotRolledSquareHollowSection(0.1600, 0.0080, 0.0120, 0.0080, "SHS160x8.0/H"),
					new HotRolledSquareHollowSection(0.1600, 0.0100, 0.0150, 0.0100, "SHS160x10.0/H"),
					new HotRolledSquareHollowSection(0.1800, 0.0063, 0.00945, 0.0063, "SHS180x6.3/H"),
					new HotRolledSquareHollowSection(0.1800, 0.0080, 0.0120, 0.0080, "SHS180x8.0/H"),
					new HotRolledSquareHollowSection(0.1800, 0.0100, 0.0150, 0.0100, "SHS180x10.0/H"),
					new HotRolledSquareHollowSection(0.2000, 0.0063, 0.00945, 0.0063, "SHS200x6.3/H"),
					new HotRolledSquareHollowSection(0.2000, 0.0080, 0.0120, 0.0080, "SHS200x8.0/H"),
					new HotRolledSquareHollowSection(0.2000, 0.0100, 0.0150, 0.0100, "SHS200x10.0/H"),
					new HotRolledSquareHollowSection(0.2000, 0.0125, 0.01875, 0.0125, "SHS200x12.5/H"),
					new HotRolledSquareHollowSection(0.2000, 0.0160, 0.0240, 0.0160, "SHS200x16.0/H"),
					new HotRolledSquareHollowSection(0.2200, 0.0063, 0.00945, 0.0063, "SHS220x6.3/H"),
					new HotRolledSquareHollowSection(0.2200, 0.0100, 0.0150, 0.0100, "SHS220x10.0/H"),
					new HotRolledSquareHollowSection(0.2500, 0.0063, 0.00945, 0.0063, "SHS250x6.3/H"),
					new HotRolledSquareHollowSection(0.2500, 0.0080, 0.0120, 0.0080, "SHS250x8.0/H"),
					new HotRolledSquareHollowSection(0.2500, 0.0100, 0.0150, 0.0100, "SHS250x10.0/H"),
					new HotRolledSquareHollowSection(0.2500, 0.0125, 0.01875, 0.0125, "SHS250x12.5/H"),
					new HotRolledSquareHollowSection(0.2500, 0.0160, 0.0240, 0.0160, "SHS250x16.0/H"),
					new HotRolledSquareHollowSection(0.3000, 0.0100, 0.0150, 0.0100, "SHS300x10.0/H"),
					new HotRolledSquareHollowSection(0.3000, 0.0125, 0.01875, 0.0125, "SHS300x12.5/H"),
					new HotRolledSquareHollowSection(0.3000, 0.0160, 0.0240, 0.0160, "SHS300x16.0/H"),
					new HotRolledSquareHollowSection(0.3500, 0.0100, 0.0150, 0.0100, "SHS350x10.0/H"),
					new HotRolledSquareHollowSection(0.3500, 0.0125, 0.01875, 0.0125, "SHS350x12.5/H"),
					new HotRolledSquareHollowSection(0.3500, 0.0160, 0.0240, 0.0160, "SHS350x16.0/H"),
					new HotRolledSquareHollowSection(0.4000, 0.0100, 0.0150, 0.0100, "SHS400x10.0/H"),
					new HotRolledSquareHollowSection(0.4000, 0.0125, 0.01875, 0.0125, "SHS400x12.5/H"),
					new HotRolledSquareHollowSection(0.4000, 0.0160, 0.0240, 0.0160, "SHS400x16.0/H"),
				};
			}
		}
	}
}
