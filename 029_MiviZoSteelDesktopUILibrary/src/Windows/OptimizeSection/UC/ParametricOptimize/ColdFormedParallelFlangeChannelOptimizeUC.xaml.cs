/*
 * Turns four text inputs for a cold-formed parallel flange channel into candidate sections for the
 * optimiser. The inputs are h, b, t and ri, and each is parsed into a list of options. One
 * ColdFormedParallelFlangeChannel is built for each combination of those lists, with every value
 * converted to SI. The base class moves value lists in and out through the setter methods:
 * GetBaseDefaultValues and OldValues give lists, SetProperties fills the strings and
 * GetCurrentValuesList returns them as SI. Every method keeps the slot order h, b, t, ri.
 */
using MiviZo.Steel.DesktopUI.Library.Extensions;
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.Library.Models.Sections;
using GarveZa.Library.Units;
using System;
using System.Collections.Generic;
using System.Windows;

namespace MiviZo.Steel.DesktopUI.Library.Windows.OptimizeSection.UC.ParametricOptimize
{
    public partial class ColdFormedParallelFlangeChannelOptimizeUC : SharedOptimizeSectionsUsercontrol, IOptimizeSections
    {
        public ColdFormedParallelFlangeChannelOptimizeUC(UnitService unitService) : base(unitService)
        {
            InitializeComponent();

        }

        /// <summary>
        /// Each holds a text list of options in display units, which GetOptions parses.
        /// </summary>
        public string h { get; set; }
        public string b { get; set; }
        public string t { get; set; }
        public string ri { get; set; }
        public string GeometryUnit => _unitService.GeometryConverter.DisplayUnit;

        #region Methods

        #region members

        /// <summary>
        /// Static per class, so the lists outlive any one channel control; ParametricOptimizeUC
        /// builds a new one each time a section is chosen.
        /// </summary>
        protected static List<List<double>> _oldValues;
        protected override List<List<double>> OldValues
        {
            get
            {
                return _oldValues;
            }
            set
            {
                _oldValues = value;
            }
        }
        #endregion

        bool IOptimizeSections.GetAllSectionCombinations(out List<ISection> sections)
        {
            try
            {
                sections = new List<ISection>();
                // If any string fails to parse, the remaining ones are skipped and false is
                // returned with sections empty.
                if (SectionOptimizeExtension.GetOptions(h, out List<double> hL) &&
                  SectionOptimizeExtension.GetOptions(b, out List<double> bL) &&
                  SectionOptimizeExtension.GetOptions(t, out List<double> tL) &&
                  SectionOptimizeExtension.GetOptions(ri, out List<double> riL)
                )
                {
                    var listOfValues = new List<List<double>>();
                    listOfValues.Add(hL); listOfValues.Add(bL); listOfValues.Add(tL); listOfValues.Add(riL);
                    // Combination indices 0 to 3 follow the Add order hL, bL, tL, riL, so each
                    // value reaches the matching constructor argument.
                    foreach (var combination in SectionOptimizeExtension.GetCombinations<double>(listOfValues))
                    {
                        sections.Add(
                            new ColdFormedParallelFlangeChannel(
                                _unitService.GeometryConverter.GetSIValue(combination[0]),
                                _unitService.GeometryConverter.GetSIValue(combination[1]),
                                _unitService.GeometryConverter.GetSIValue(combination[2]),
                                _unitService.GeometryConverter.GetSIValue(combination[3]),
                                ""
                            ));
                    }
                    return true;
                }

                return false;
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion
        #region Setter methods
        /// <summary>
        /// Lists in slot order h, b, t, ri; the t slot starts with seven thickness options and the
        /// others with one value each.
        /// </summary>
        internal override List<List<double>> GetBaseDefaultValues()
        {
            return new List<List<double>>()
            {
                 new List<double>(){0.300},
                 new List<double>(){0.200},
                 new List<double>(){0.0100, 0.005, 0.006, 0.008, 0.01, 0.012, 0.015},
                 new List<double>(){0.0100},


            };
        }

        internal override void SetProperties(List<List<double>> inputValues)
        {
            // Removing the handler before the writes and re-adding it after keeps exactly one
            // subscription across repeated calls.
            PropertyChangedEvent -= _PropertyChangedEvent;
            // Slots past the end of inputValues are skipped, so a short list leaves the later
            // strings as they were.
            if (inputValues.Count > 0)
            {
                h = GetDefaultInput(inputValues[0]);
            }
            if (inputValues.Count > 1)
            {
                b = GetDefaultInput(inputValues[1]);
            }
            if (inputValues.Count > 2)
            {
                t = GetDefaultInput(inputValues[2]);
            }
            if (inputValues.Count > 3)
            {
                ri = GetDefaultInput(inputValues[3]);
            }
            PropertyChangedEvent += _PropertyChangedEvent;
            OnPropertyChanged("");
            // Needed because assigning these auto-properties fires nothing on its own.
            _PropertyChangedEvent(this, EventArgs.Empty);
        }

        internal override bool GetCurrentValuesList(out List<List<double>> values)
        {
            // Stays an empty list if parsing fails, so callers never receive null. On success it
            // holds four SI-converted lists.
            values = new List<List<double>>();
            if (SectionOptimizeExtension.GetOptions(h, out List<double> hL) &&
                  SectionOptimizeExtension.GetOptions(b, out List<double> bL) &&
                  SectionOptimizeExtension.GetOptions(t, out List<double> tL) &&
                  SectionOptimizeExtension.GetOptions(ri, out List<double> riL)
                )
            {
                values = new List<List<double>>()
                {
                GetInputAsSIDoubles<Lenght>(hL, _unitService.GeometryConverter),
                GetInputAsSIDoubles<Lenght>(bL, _unitService.GeometryConverter),
                GetInputAsSIDoubles<Lenght>(tL, _unitService.GeometryConverter),
                GetInputAsSIDoubles<Lenght>(riL, _unitService.GeometryConverter),
                };
                return true;
            }
            return false;
        }
        #endregion
    }
}
