using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.Library.Data
{
    /// <summary>
    /// RHS - HRHS - Hot-rolled rectangular hollow section table data from the Finnish Teknisk Staabi catalog. May contain errors.
    /// </summary>
    public class HotRolledRectangularHollowSectionData : ISectionCatalogData
    {
        /// <summary>
        /// The constructor is internal, so code outside this assembly cannot create this catalog
        /// and has to be handed an instance from inside the library.
        /// </summary>
        internal HotRolledRectangularHollowSectionData() { }

        /// <inheritdoc/>
        public SectionCatalog Catalogs => SectionCatalog.TekniskStaabi;

        /// <inheritdoc/>
        public List<ISection> All =>
        [
            RHS50x25x2_5H,
            RHS50x30x3H,
            RHS50x30x4H,
            RHS50x30x5H,
            RHS60x40x3H,
            RHS60x40x4H,
            RHS60x40x5H,
            RHS80x40x3H,
            RHS80x40x4H,
            RHS80x40x5H,
            RHS90x50x3H,
            RHS90x50x4H,
            RHS90x50x5H,
            RHS100x50x3H,
            RHS100x50x4H,
            RHS100x50x5H,
            RHS100x50x6H,
            RHS100x60x4H,
            RHS100x60x5H,
            RHS100x60x6H,
            RHS120x60x4H,
            RHS120x60x5H,
            RHS120x60x6H,
            RHS120x80x4H,
            RHS120x80x5H,
            RHS120x80x6H,
            RHS120x80x8H,
            RHS120x80x10H,
            RHS140x80x4H,
            RHS140x80x5H,
            RHS140x80x6H,
            RHS150x100x5H,
            RHS150x100x6H,
            RHS150x100x8H,
            RHS150x100x10H,
            RHS160x80x5H,
            RHS160x80x6H,
            RHS160x80x8H,
            RHS160x80x10H,
            RHS180x100x6H,
            RHS180x100x8H,
            RHS180x100x10H,
            RHS200x100x6H,
            RHS200x100x8H,
            RHS200x100x10H,
            RHS200x100x12H,
            RHS200x120x6_3H,
            RHS200x120x8H,
            RHS200x120x10H,
            RHS200x120x12H,
            RHS250x150x6_3H,
            RHS250x150x8H,
            RHS250x150x10H,
            RHS250x150x12H,
            RHS300x200x6_3H,
            RHS300x200x8H,
            RHS300x200x10H,
            RHS300x200x12H,
            RHS400x200x10H,
            RHS400x200x12H,
            RHS400x200x16H,
            RHS450x250x10H,
            RHS450x250x12H,
            RHS450x250x16H,
            RHS500x300x20H
        ];

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS50x25x2.5/H</c>
        /// <para>a: 50 mm / h: 25 mm / t: 2.5 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS50x25x2_5H => new(0.050, 0.025, 0.0025, 0.00375, 0.0025, designation:"RHS50x25x2.5/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 50x30x3.0/H</c>
        /// <para>a: 50 mm / h: 30 mm / t: 3 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS50x30x3H => new(0.050, 0.030, 0.0030, 0.00450, 0.0030, designation:"RHS50x30x3.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 50x30x4.0/H</c>
        /// <para>a: 50 mm / h: 30 mm / t: 4 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS50x30x4H => new(0.050, 0.030, 0.0040, 0.00600, 0.0040, designation:"RHS50x30x4.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 50x30x5.0/H</c>
        /// <para>a: 50 mm / h: 30 mm / t: 5 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS50x30x5H => new(0.050, 0.030, 0.0050, 0.00750, 0.0050, designation:"RHS50x30x5.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 60x40x3.0/H</c>
        /// <para>a: 60 mm / h: 40 mm / t: 3 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS60x40x3H => new(0.060, 0.040, 0.0030, 0.00450, 0.0030, designation:"RHS60x40x3.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 60x40x4.0/H</c>
        /// <para>a: 60 mm / h: 40 mm / t: 4 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS60x40x4H => new(0.060, 0.040, 0.0040, 0.00600, 0.0040, designation:"RHS60x40x4.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 60x40x5.0/H</c>
        /// <para>a: 60 mm / h: 40 mm / t: 5 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS60x40x5H => new(0.060, 0.040, 0.0050, 0.00750, 0.0050, designation:"RHS60x40x5.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 80x40x3.0/H</c>
        /// <para>a: 80 mm / h: 40 mm / t: 3 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS80x40x3H => new(0.080, 0.040, 0.0030, 0.00450, 0.0030, designation:"RHS80x40x3.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 80x40x4.0/H</c>
        /// <para>a: 80 mm / h: 40 mm / t: 4 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS80x40x4H => new(0.080, 0.040, 0.0040, 0.00600, 0.0040, designation:"RHS80x40x4.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 80x40x5.0/H</c>
        /// <para>a: 80 mm / h: 40 mm / t: 5 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS80x40x5H => new(0.080, 0.040, 0.0050, 0.00750, 0.0050, designation:"RHS80x40x5.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 90x50x3.0/H</c>
        /// <para>a: 90 mm / h: 50 mm / t: 3 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS90x50x3H => new(0.090, 0.050, 0.0030, 0.00450, 0.0030, designation:"RHS90x50x3.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 90x50x4.0/H</c>
        /// <para>a: 90 mm / h: 50 mm / t: 4 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS90x50x4H => new(0.090, 0.050, 0.0040, 0.00600, 0.0040, designation:"RHS90x50x4.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 90x50x5.0/H</c>
        /// <para>a: 90 mm / h: 50 mm / t: 5 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS90x50x5H => new(0.090, 0.050, 0.0050, 0.00750, 0.0050, designation:"RHS90x50x5.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 100x50x3.0/H</c>
        /// <para>a: 100 mm / h: 50 mm / t: 3 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS100x50x3H => new(0.100, 0.050, 0.0030, 0.00450, 0.0030, designation:"RHS100x50x3.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 100x50x4.0/H</c>
        /// <para>a: 100 mm / h: 50 mm / t: 4 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS100x50x4H => new(0.100, 0.050, 0.0040, 0.00600, 0.0040, designation:"RHS100x50x4.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 100x50x5.0/H</c>
        /// <para>a: 100 mm / h: 50 mm / t: 5 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS100x50x5H => new(0.100, 0.050, 0.0050, 0.00750, 0.0050, designation:"RHS100x50x5.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 100x50x6.0/H</c>
        /// <para>a: 100 mm / h: 50 mm / t: 6 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS100x50x6H => new(0.100, 0.050, 0.0060, 0.00900, 0.0060, designation:"RHS100x50x6.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 100x60x4.0/H</c>
        /// <para>a: 100 mm / h: 60 mm / t: 4 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS100x60x4H => new(0.100, 0.060, 0.0040, 0.00600, 0.0040, designation:"RHS100x60x4.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 100x60x5.0/H</c>
        /// <para>a: 100 mm / h: 60 mm / t: 5 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS100x60x5H => new(0.100, 0.060, 0.0050, 0.00750, 0.0050, designation:"RHS100x60x5.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 100x60x6.0/H</c>
        /// <para>a: 100 mm / h: 60 mm / t: 6 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS100x60x6H => new(0.100, 0.060, 0.0060, 0.00900, 0.0060, designation:"RHS100x60x6.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 120x60x4.0/H</c>
        /// <para>a: 120 mm / h: 60 mm / t: 4 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS120x60x4H => new(0.120, 0.060, 0.0040, 0.00600, 0.0040, designation:"RHS120x60x4.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 120x60x5.0/H</c>
        /// <para>a: 120 mm / h: 60 mm / t: 5 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS120x60x5H => new(0.120, 0.060, 0.0050, 0.00750, 0.0050, designation:"RHS120x60x5.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 120x60x6.0/H</c>
        /// <para>a: 120 mm / h: 60 mm / t: 6 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS120x60x6H => new(0.120, 0.060, 0.0060, 0.00900, 0.0060, designation:"RHS120x60x6.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 120x80x4.0/H</c>
        /// <para>a: 120 mm / h: 80 mm / t: 4 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS120x80x4H => new(0.120, 0.080, 0.0040, 0.00600, 0.0040, designation:"RHS120x80x4.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 120x80x5.0/H</c>
        /// <para>a: 120 mm / h: 80 mm / t: 5 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS120x80x5H => new(0.120, 0.080, 0.0050, 0.00750, 0.0050, designation:"RHS120x80x5.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 120x80x6.0/H</c>
        /// <para>a: 120 mm / h: 80 mm / t: 6 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS120x80x6H => new(0.120, 0.080, 0.0060, 0.00900, 0.0060, designation:"RHS120x80x6.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 120x80x8.0/H</c>
        /// <para>a: 120 mm / h: 80 mm / t: 8 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS120x80x8H => new(0.120, 0.080, 0.0080, 0.01200, 0.0080, designation:"RHS120x80x8.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 120x80x10.0/H</c>
        /// <para>a: 120 mm / h: 80 mm / t: 10 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS120x80x10H => new(0.120, 0.080, 0.0100, 0.01500, 0.0100, designation:"RHS120x80x10.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 140x80x4.0/H</c>
        /// <para>a: 140 mm / h: 80 mm / t: 4 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS140x80x4H => new(0.140, 0.080, 0.0040, 0.00600, 0.0040, designation:"RHS140x80x4.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 140x80x5.0/H</c>
        /// <para>a: 140 mm / h: 80 mm / t: 5 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS140x80x5H => new(0.140, 0.080, 0.0050, 0.00750, 0.0050, designation:"RHS140x80x5.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 140x80x6.0/H</c>
        /// <para>a: 140 mm / h: 80 mm / t: 6 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS140x80x6H => new(0.140, 0.080, 0.0060, 0.00900, 0.0060, designation:"RHS140x80x6.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 150x100x5.0/H</c>
        /// <para>a: 150 mm / h: 100 mm / t: 5 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS150x100x5H => new(0.150, 0.100, 0.0050, 0.00750, 0.0050, designation:"RHS150x100x5.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 150x100x6.0/H</c>
        /// <para>a: 150 mm / h: 100 mm / t: 6 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS150x100x6H => new(0.150, 0.100, 0.0060, 0.00900, 0.0060, designation:"RHS150x100x6.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 150x100x8.0/H</c>
        /// <para>a: 150 mm / h: 100 mm / t: 8 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS150x100x8H => new(0.150, 0.100, 0.0080, 0.01200, 0.0080, designation:"RHS150x100x8.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 150x100x10.0/H</c>
        /// <para>a: 150 mm / h: 100 mm / t: 10 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS150x100x10H => new(0.150, 0.100, 0.0100, 0.01500, 0.0100, designation:"RHS150x100x10.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 160x80x5.0/H</c>
        /// <para>a: 160 mm / h: 80 mm / t: 5 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS160x80x5H => new(0.160, 0.080, 0.0050, 0.00750, 0.0050, designation:"RHS160x80x5.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 160x80x6.0/H</c>
        /// <para>a: 160 mm / h: 80 mm / t: 6 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS160x80x6H => new(0.160, 0.080, 0.0060, 0.00900, 0.0060, designation:"RHS160x80x6.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 160x80x8.0/H</c>
        /// <para>a: 160 mm / h: 80 mm / t: 8 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS160x80x8H => new(0.160, 0.080, 0.0080, 0.01200, 0.0080, designation:"RHS160x80x8.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 160x80x10.0/H</c>
        /// <para>a: 160 mm / h: 80 mm / t: 10 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS160x80x10H => new(0.160, 0.080, 0.0100, 0.01500, 0.0100, designation:"RHS160x80x10.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 180x100x6.0/H</c>
        /// <para>a: 180 mm / h: 100 mm / t: 6 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS180x100x6H => new(0.180, 0.100, 0.0060, 0.00900, 0.0060, designation:"RHS180x100x6.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 180x100x8.0/H</c>
        /// <para>a: 180 mm / h: 100 mm / t: 8 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS180x100x8H => new(0.180, 0.100, 0.0080, 0.01200, 0.0080, designation:"RHS180x100x8.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 180x100x10.0/H</c>
        /// <para>a: 180 mm / h: 100 mm / t: 10 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS180x100x10H => new(0.180, 0.100, 0.0100, 0.01500, 0.0100, designation:"RHS180x100x10.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 200x100x6.0/H</c>
        /// <para>a: 200 mm / h: 100 mm / t: 6 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS200x100x6H => new(0.200, 0.100, 0.0060, 0.00900, 0.0060, designation:"RHS200x100x6.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 200x100x8.0/H</c>
        /// <para>a: 200 mm / h: 100 mm / t: 8 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS200x100x8H => new(0.200, 0.100, 0.0080, 0.01200, 0.0080, designation:"RHS200x100x8.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 200x100x10.0/H</c>
        /// <para>a: 200 mm / h: 100 mm / t: 10 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS200x100x10H => new(0.200, 0.100, 0.0100, 0.01500, 0.0100, designation:"RHS200x100x10.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 200x100x12.0/H</c>
        /// <para>a: 200 mm / h: 100 mm / t: 12 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS200x100x12H => new(0.200, 0.100, 0.0120, 0.01800, 0.0120, designation:"RHS200x100x12.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 200x120x6.3/H</c>
        /// <para>a: 200 mm / h: 120 mm / t: 6.3 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS200x120x6_3H => new(0.200, 0.120, 0.0063, 0.00945, 0.0063, designation:"RHS200x120x6.3/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 200x120x8.0/H</c>
        /// <para>a: 200 mm / h: 120 mm / t: 8 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS200x120x8H => new(0.200, 0.120, 0.0080, 0.01200, 0.0080, designation:"RHS200x120x8.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 200x120x10.0/H</c>
        /// <para>a: 200 mm / h: 120 mm / t: 10 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS200x120x10H => new(0.200, 0.120, 0.0100, 0.01500, 0.0100, designation:"RHS200x120x10.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 200x120x12.0/H</c>
        /// <para>a: 200 mm / h: 120 mm / t: 12 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS200x120x12H => new(0.200, 0.120, 0.0120, 0.01800, 0.0120, designation:"RHS200x120x12.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 250x150x6.3/H</c>
        /// <para>a: 250 mm / h: 150 mm / t: 6.3 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS250x150x6_3H => new(0.250, 0.150, 0.0063, 0.00945, 0.0063, designation:"RHS250x150x6.3/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 250x150x8.0/H</c>
        /// <para>a: 250 mm / h: 150 mm / t: 8 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS250x150x8H => new(0.250, 0.150, 0.0080, 0.01200, 0.0080, designation:"RHS250x150x8.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 250x150x10.0/H</c>
        /// <para>a: 250 mm / h: 150 mm / t: 10 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS250x150x10H => new(0.250, 0.150, 0.0100, 0.01500, 0.0100, designation:"RHS250x150x10.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 250x150x12.0/H</c>
        /// <para>a: 250 mm / h: 150 mm / t: 12 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS250x150x12H => new(0.250, 0.150, 0.0120, 0.01800, 0.0120, designation:"RHS250x150x12.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 300x200x6.3/H</c>
        /// <para>a: 300 mm / h: 200 mm / t: 6.3 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS300x200x6_3H => new(0.300, 0.200, 0.0063, 0.00945, 0.0063, designation:"RHS300x200x6.3/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 300x200x8.0/H</c>
        /// <para>a: 300 mm / h: 200 mm / t: 8 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS300x200x8H => new(0.300, 0.200, 0.0080, 0.01200, 0.0080, designation:"RHS300x200x8.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 300x200x10.0/H</c>
        /// <para>a: 300 mm / h: 200 mm / t: 10 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS300x200x10H => new(0.300, 0.200, 0.0100, 0.01500, 0.0100, designation:"RHS300x200x10.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 300x200x12.0/H</c>
        /// <para>a: 300 mm / h: 200 mm / t: 12 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS300x200x12H => new(0.300, 0.200, 0.0120, 0.01800, 0.0120, designation:"RHS300x200x12.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 400x200x10.0/H</c>
        /// <para>a: 400 mm / h: 200 mm / t: 10 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS400x200x10H => new(0.400, 0.200, 0.0100, 0.01500, 0.0100, designation:"RHS400x200x10.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 400x200x12.0/H</c>
        /// <para>a: 400 mm / h: 200 mm / t: 12 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS400x200x12H => new(0.400, 0.200, 0.0120, 0.01800, 0.0120, designation:"RHS400x200x12.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 400x200x16.0/H</c>
        /// <para>a: 400 mm / h: 200 mm / t: 16 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS400x200x16H => new(0.400, 0.200, 0.0160, 0.02400, 0.0160, designation:"RHS400x200x16.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 450x250x10.0/H</c>
        /// <para>a: 450 mm / h: 250 mm / t: 10 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS450x250x10H => new(0.450, 0.250, 0.0100, 0.01500, 0.0100, designation:"RHS450x250x10.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 450x250x12.0/H</c>
        /// <para>a: 450 mm / h: 250 mm / t: 12 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS450x250x12H => new(0.450, 0.250, 0.0120, 0.01800, 0.0120, designation:"RHS450x250x12.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 450x250x16.0/H</c>
        /// <para>a: 450 mm / h: 250 mm / t: 16 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS450x250x16H => new(0.450, 0.250, 0.0160, 0.02400, 0.0160, designation:"RHS450x250x16.0/H");

        /// <summary>
        /// Rectangular hollow section
        /// <c>RHS 500x300x20.0/H</c>
        /// <para>a: 500 mm / h: 300 mm / t: 20 mm</para>
        /// </summary>
        public HotRolledRectangularHollowSection RHS500x300x20H => new(0.500, 0.300, 0.0200, 0.03000, 0.0200, designation:"RHS500x300x20.0/H");
    }
}
