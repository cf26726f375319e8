/*
 * Turns four text inputs for a cold-formed angle into candidate sections for the parametric
 * optimiser. GetAllSectionCombinations parses each input into a list of options and builds one
 * ColdFormedAngle for each combination, converting every value to SI. The base class drives the
 * setter methods. GetBaseDefaultValues and OldValues supply value lists, SetProperties writes them
 * into the four strings, and GetCurrentValuesList reads them back as SI lists. All of them use one
 * slot order: Depth, WidthValue, Thickness, InnerCornerRadius.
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
    public partial class ColdFormedAngleOptimizeUC : SharedOptimizeSectionsUsercontrol, IOptimizeSections
    {
        public ColdFormedAngleOptimizeUC(UnitService unitService) : base(unitService)
        {
            InitializeComponent();

        }
        /// <summary>
        /// Each input is a text list of options in display units, parsed by
        /// SectionOptimizeExtension.GetOptions.
        /// </summary>
        public string Depth { get; set; }
        public string WidthValue { get; set; }
        public string Thickness { get; set; }
        public string InnerCornerRadius { get; set; }
        /// <summary>
        /// Read-only; it follows whatever display unit the geometry converter has at the moment.
        /// </summary>
        public string GeometryUnit => _unitService.GeometryConverter.DisplayUnit;
        #region Methods

        #region members

        /// <summary>
        /// Static, so the lists survive when a new ColdFormedAngleOptimizeUC is created, which
        /// ParametricOptimizeUC does on every SetParametricSection. Other section controls declare
        /// their own field and keep separate lists.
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
                // The && chain short-circuits. The first string GetOptions rejects stops parsing,
                // and the method returns false with sections left empty.
                if (SectionOptimizeExtension.GetOptions(Depth, out List<double> H) &&
                  SectionOptimizeExtension.GetOptions(WidthValue, out List<double> W) &&
                  SectionOptimizeExtension.GetOptions(Thickness, out List<double> t) &&
                  SectionOptimizeExtension.GetOptions(InnerCornerRadius, out List<double> r)
                )
                {
                    var listOfValues = new List<List<double>>();
                    listOfValues.Add(H); listOfValues.Add(W); listOfValues.Add(t); listOfValues.Add(r);

                    // Indices 0 to 3 follow the Add order above, so the constructor receives
                    // depth, width, thickness and radius in that order. One section is added for
                    // each combination yielded.
                    foreach (var combination in SectionOptimizeExtension.GetCombinations<double>(listOfValues))
                    {
                        sections.Add(
                            new ColdFormedAngle(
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
        /// Starting lists in slot order. Only Thickness offers several values (eight); the other
        /// slots start with one value each.
        /// </summary>
        internal override List<List<double>> GetBaseDefaultValues()
        {
            return new List<List<double>>()
            {
                 new List<double>(){0.200},
                 new List<double>(){0.100},
                 new List<double>(){0.004, 0.008, 0.010, 0.012, 0.015, 0.020, 0.025, 0.030},
                 new List<double>(){0.008},


            };
        }

        internal override void SetProperties(List<List<double>> inputValues)
        {
            // Detaching here and attaching after the assignments leaves the handler subscribed
            // once, however often SetProperties runs.
            PropertyChangedEvent -= _PropertyChangedEvent;
            // A slot is written only if the list reaches it. An empty list changes nothing, and a
            // two-item list sets only Depth and WidthValue.
            if (inputValues.Count > 0)
            {
                Depth = GetDefaultInput(inputValues[0]);
            }
            if (inputValues.Count > 1)
            {
                WidthValue = GetDefaultInput(inputValues[1]);
            }
            if (inputValues.Count > 2)
            {
                Thickness = GetDefaultInput(inputValues[2]);
            }
            if (inputValues.Count > 3)
            {
                InnerCornerRadius = GetDefaultInput(inputValues[3]);
            }
            PropertyChangedEvent += _PropertyChangedEvent;
            OnPropertyChanged("");

            // The auto-property assignments above raise no event, so the handler is invoked
            // directly to act on the new inputs.
            _PropertyChangedEvent(this, EventArgs.Empty);
        }

        internal override bool GetCurrentValuesList(out List<List<double>> values)
        {
            // On failure the caller gets an empty list, not null. On success it gets four lists,
            // each converted to SI by GetInputAsSIDoubles.
            values = new List<List<double>>();
            if (SectionOptimizeExtension.GetOptions(Depth, out List<double> H) &&
                  SectionOptimizeExtension.GetOptions(WidthValue, out List<double> W) &&
                  SectionOptimizeExtension.GetOptions(Thickness, out List<double> t) &&
                  SectionOptimizeExtension.GetOptions(InnerCornerRadius, out List<double> r)
                )
            {
                values = new List<List<double>>()
                {
                    GetInputAsSIDoubles<Lenght>(H, _unitService.GeometryConverter),
                    GetInputAsSIDoubles<Lenght>(W, _unitService.GeometryConverter),
                    GetInputAsSIDoubles<Lenght>(t, _unitService.GeometryConverter),
                    GetInputAsSIDoubles<Lenght>(r, _unitService.GeometryConverter),
                };
                return true;
            }
            return false;
        }
        #endregion
    }
}
