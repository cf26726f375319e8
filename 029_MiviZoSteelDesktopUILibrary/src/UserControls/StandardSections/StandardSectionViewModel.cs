/*
 * Wraps an ISection for display in a standard-section list. Name comes straight from the section,
 * while area, weight per length and depth pass through the unit converters supplied at
 * construction. The display properties are recomputed on every read, using whatever units each
 * converter is set to at that moment. Results holds the section's result summaries. It starts
 * empty, and ClearResult clears each summary in it.
 */
using MiviZo.Steel.Library.Models.Sections;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;
using System.Collections.Generic;

namespace MiviZo.Steel.DesktopUI.Library.UserControls.StandardSections
{
    public class StandardSectionViewModel
    {
        private readonly IUnitConverter<Area> _areaConverter;
        private readonly IUnitConverter<WeightPerUnitLenght> _weightConverter;
        private readonly IUnitConverter<Lenght> _lenghtConverter;
        /// <summary>
        /// Starts as an empty read-only list rather than null, so ClearResult can iterate before
        /// any results are assigned.
        /// </summary>
        private IReadOnlyList<ResultSummeryViewModel> results = new List<ResultSummeryViewModel>().AsReadOnly();
        internal StandardSectionViewModel(ISection section, IUnitConverter<Area> areaConverter, IUnitConverter<WeightPerUnitLenght> weightConverter, IUnitConverter<Lenght> lenghtConverter)
        {
            _areaConverter = areaConverter;
            _weightConverter = weightConverter;
            _lenghtConverter = lenghtConverter;
            Section = section;
        }
        public ISection Section { get; }

        public string Name
        {
            get
            {
                return Section.Name;
            }
        }

        public double A
        {
            get
            {
                // Converts the section's area through the area converter on each read, so no stale
                // value is cached.
                return _areaConverter.GetDisplayDouble(Section.A);
            }
        }
        public double G
        {
            get
            {
                return _weightConverter.GetDisplayDouble(Section.G);
            }
        }
        public double Height
        {
            get
            {
                // Height is the section's Depth, passed through the length converter.
                return _lenghtConverter.GetDisplayDouble(Section.Depth);
            }
        }

        public IReadOnlyList<ResultSummeryViewModel> Results
        {
            get { return results; }
            // A null value is rejected, which keeps Results safe to iterate.
            internal set { results = value ?? throw new ArgumentNullException(nameof(value)); }
        }

        /// <summary>
        /// Leaves the list itself in place and calls ClearResult on each summary it holds.
        /// </summary>
        internal void ClearResult()
        {
            foreach (var res in Results)
            {
                res.ClearResult();
            }
        }
    }
}
