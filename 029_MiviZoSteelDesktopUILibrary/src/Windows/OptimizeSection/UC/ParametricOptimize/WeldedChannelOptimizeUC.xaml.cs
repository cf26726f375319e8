/*
 * Collects candidate values for the four parameters of a welded channel, held in the fields h, b,
 * tw and tf, and turns them into WeldedChannel sections. Every value goes through the geometry
 * converter. GetAllSectionCombinations parses the fields and builds one section per combination
 * from GetCombinations. GetCurrentValuesList returns the parsed lists in SI instead, and
 * SetProperties writes stored lists back into the fields. Saved lists live in a static field
 * shared across instances of this class.
 */
using MiviZo.Steel.DesktopUI.Library.Extensions;
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.Library.Models.Sections;
using System;
using System.Collections.Generic;

namespace MiviZo.Steel.DesktopUI.Library.Windows.OptimizeSection.UC.ParametricOptimize
{

    public partial class WeldedChannelOptimizeUC : SharedOptimizeSectionsUsercontrol,IOptimizeSections
    {
        /// <summary>
        /// Static and declared here, so all instances of this control share one store separate from
        /// the other section controls.
        /// </summary>
        protected static List<List<double>>? _oldValues;
        public WeldedChannelOptimizeUC(UnitService unitService) : base(unitService)
        {
            InitializeComponent();
        }
        /// <summary>
        /// The slot order h, b, tw, tf is shared by every method below and by GetBaseDefaultValues,
        /// so all of them must change together.
        /// </summary>
        public string h { get; set; }
        public string b { get; set; }
        public string tw { get; set; }
        public string tf { get; set; }
        public string GeometryUnit => _unitService.GeometryConverter.DisplayUnit;

        protected override List<List<double>>? OldValues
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

        /// <summary>
        /// Returns false with an empty list if any field fails to parse; otherwise it returns true
        /// with the built sections.
        /// </summary>
        bool IOptimizeSections.GetAllSectionCombinations(out List<ISection> sections)
        {
            try
            {
                sections = new List<ISection>();
                // Short-circuits at the first field that fails, leaving the later ones unparsed.
                if (h.GetOptions(out var hValues)
                    && b.GetOptions(out var bValues)
                    && tw.GetOptions(out var twValues)
                    && tf.GetOptions(out var tfValues))
                {
                    List<List<double>> originalValuesList = new List<List<double>>();
                    originalValuesList.Add(hValues);
                    originalValuesList.Add(bValues);
                    originalValuesList.Add(twValues);
                    originalValuesList.Add(tfValues);
                    // combination[i] is read from the i-th list added above, so h, b, tw and tf
                    // map to constructor arguments 0 to 3, each converted to SI first.
                    foreach (double[] combination in originalValuesList.GetCombinations())
                    {
                        sections.Add(new WeldedChannel(
                            _unitService.GeometryConverter.GetSIValue(combination[0]),
                            _unitService.GeometryConverter.GetSIValue(combination[1]),
                            _unitService.GeometryConverter.GetSIValue(combination[2]),
                            _unitService.GeometryConverter.GetSIValue(combination[3])));
                    }
                    return true;
                }

                return false;
            }
            catch (Exception)
            {
                // Rethrows with the original stack trace, so errors reach the caller unchanged.
                throw;
            }
        }

        /// <summary>
        /// Four lists in slot order: the third offers seven candidates, the fourth eight, and the
        /// first two one each.
        /// </summary>
        internal override List<List<double>> GetBaseDefaultValues()
        {
            return new List<List<double>>
            {
                new List<double>{ 0.15 },
                new List<double>{ 0.01 },
                new List<double>{ 0.008, 0.005, 0.006, 0.008, 0.01, 0.012, 0.015 },
                new List<double>{ 0.010, 0.008, 0.010, 0.012, 0.015, 0.02, 0.025, 0.030 }
            };
        }

        internal override void SetProperties(List<List<double>> inputValues)
        {
            // Detaching and then reattaching keeps this handler attached once, however often
            // SetProperties is called.
            PropertyChangedEvent -= _PropertyChangedEvent;

            // Guarded by the list length, so a shorter list updates only the leading fields.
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
                tw = GetDefaultInput(inputValues[2]);
            }
            if (inputValues.Count > 3)
            {
                tf = GetDefaultInput(inputValues[3]);
            }

            PropertyChangedEvent += _PropertyChangedEvent;
            OnPropertyChanged();
            // Called directly once after all four fields are set and the change notification is
            // raised.
            _PropertyChangedEvent(this, EventArgs.Empty);
        }
        internal override bool GetCurrentValuesList(out List<List<double>> values)
        {
            values = new List<List<double>>();
            // Parses the fields like GetAllSectionCombinations, but returns the four lists
            // converted to SI; on failure values stays empty and the result is false.
            if (h.GetOptions(out var hValues)
                    && b.GetOptions(out var bValues)
                    && tw.GetOptions(out var twValues)
                    && tf.GetOptions(out var tfValues))
            {
                values = new List<List<double>>
                {
                GetInputAsSIDoubles(hValues,_unitService.GeometryConverter),
                GetInputAsSIDoubles(bValues,_unitService.GeometryConverter),
                GetInputAsSIDoubles(twValues,_unitService.GeometryConverter),
                GetInputAsSIDoubles(tfValues,_unitService.GeometryConverter),
                };
                return true;
            }
            return false;
        }
    }
}
