/*
 * Builds the panel that collects search ranges for a rectangular concrete section: depth, width,
 * concrete class, longitudinal bar sizes and counts, and stirrup sizes and spacings, seeded from
 * an existing section. Edits from the strength combo box or from the base control's
 * PropertyChangedEvent raise InputChangedEvent, which carries GetCount.
 * TryCreateConcreteSectionOptimizer parses the text inputs, converts them to SI and expands
 * min/max/step settings into option lists for a RectangularConcreteSectionOptimizer. GetCount
 * reuses it with zero prices only to read the parameter options.
 */
using DaldaVo.DesktopUI.Enums;
using DaldaVo.DesktopUI.EventArguments;
using static DaldaVo.DesktopUI.Services.UnitService;
using DaldaVo.Library.GeneticOptimization.Enums;
using DaldaVo.Library.GeneticOptimization.Models;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.Materials.Concrete;
using ZenraTor.WPF.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DaldaVo.DesktopUI.Windows.Optimize.ConcreteUCs.OptimizeSectionsUCs
{
    /// <summary>
    /// Interaction logic for RectangularConcreteSectionOptimizeUC.xaml
    /// </summary>
    public partial class RectangularConcreteSectionOptimizeUC : SharedOptimizeSectionsUsercontrol, IOptimizeConcreteSections
    {
        /// <summary>
        /// Section whose cover, aggregate size and reinforcement materials go into the full
        /// optimizer; its sizes only seed the default inputs.
        /// </summary>
        private readonly RectangularConcreteColumnProperties _beam;
        /// <summary>
        /// Model that GetCount passes when it builds an optimizer just to count combinations.
        /// </summary>
        private readonly DaldaVoModel _model;

        public RectangularConcreteSectionOptimizeUC(RectangularConcreteColumnProperties beam, DaldaVoModel model)
        {
            // The current depth is the only starting option, and min and max start equal, so the
            // depth range begins as a single value.
            DepthValue = GetDefaultInput([beam.Depth]);
            DepthMinSpacingValue = GeometryConverter.CreateValueWithUnit(beam.Depth);
            DepthMaxSpacingValue = GeometryConverter.CreateValueWithUnit(beam.Depth);
            DepthStepSpacingValue = GeometryConverter.CreateValueWithUnit(0.05d);
            WidthValue = GetDefaultInput([beam.Width]);
            WidthMinSpacingValue = GeometryConverter.CreateValueWithUnit(beam.Width);
            WidthMaxSpacingValue = GeometryConverter.CreateValueWithUnit(beam.Width);
            WidthStepSpacingValue = GeometryConverter.CreateValueWithUnit(0.05d);

            // The section's three current bar diameters are listed alongside the standard sizes,
            // so the existing bars stay among the options.
            ReinforcementSizeValue = GetDefaultInput([0.008d, 0.010d, 0.012d, 0.014d, 0.016, 0.020, beam.CornerRebarDiameter, beam.TopAndBottomRebarDiameter, beam.SideRebarDiameter]);
            // GetIntsBetween expands these bounds into the counts tried for both top/bottom and
            // side bars; 0 to 5 gives six counts.
            MinSidesAndTopBottomRebarsValue = 0;
            MaxSidesAndTopBottomRebarsValue = 5;

            // Uses 0.008 when the section has no stirrups.
            StirrupsSizeValue = GetDefaultInput([beam.Stirrups?.Diameter ?? 0.008, 0.006, 0.008]);
            // GetDoublesBetweenInSteps expands this min, max and step into the stirrup spacings
            // tried.
            StirrupsMinSpacingValue = GeometryConverter.CreateValueWithUnit(0.05);
            StirrupsMaxSpacingValue = GeometryConverter.CreateValueWithUnit(0.50);
            StirrupsStepSpacingValue = GeometryConverter.CreateValueWithUnit(0.010);

            StirrupsAllow4LeggedValue = true;

            // The properties are set before this call, so their values are in place when the
            // XAML-created controls are built.
            InitializeComponent();

            // Must follow InitializeComponent, which creates the named controls; this preselects
            // the section's current strength class.
            ConcreteStrengthComboBox.SetSelectedOptions([beam.ConcreteStrengthClass.Name]);

            // Both subscriptions go to one handler, so either kind of change raises
            // InputChangedEvent.
            ConcreteStrengthComboBox.SelectedChangedEvent += _PropertyChangedEvent;
            PropertyChangedEvent += _PropertyChangedEvent;

            _beam = beam;
            _model = model;
        }

        public string DepthValue { get; set; }

        public ValueWithUnit<Lenght> DepthMinSpacingValue { get; }
        public ValueWithUnit<Lenght> DepthMaxSpacingValue { get; }
        public ValueWithUnit<Lenght> DepthStepSpacingValue { get; }

        public string WidthValue { get; set; }

        public ValueWithUnit<Lenght> WidthMinSpacingValue { get; }
        public ValueWithUnit<Lenght> WidthMaxSpacingValue { get; }
        public ValueWithUnit<Lenght> WidthStepSpacingValue { get; }

        public string ReinforcementSizeValue { get; set; }

        public int MinSidesAndTopBottomRebarsValue { get; set; }
        public int MaxSidesAndTopBottomRebarsValue { get; set; }

        public string StirrupsSizeValue { get; set; }

        public ValueWithUnit<Lenght> StirrupsMinSpacingValue { get; }
        public ValueWithUnit<Lenght> StirrupsMaxSpacingValue { get; }
        public ValueWithUnit<Lenght> StirrupsStepSpacingValue { get; }

        public bool StirrupsAllow4LeggedValue { get; set; }

        public string GeometryUnit => GeometryConverter.DisplayUnit;

        bool IOptimizeConcreteSections.TryCreateConcreteSectionOptimizer(out ConcreteColumnSectionOptimizer? optimizer, DaldaVoModel model, OptimizeMethod optimizeMethod, Dictionary<string, double> concretePrices, double reinforcementPrice, Dictionary<string, double> concreteGWP, double reinforcementGWP)
        {
            try
            {
                // Assigned first so the out parameter holds an optimizer, with prices but no
                // options, even when parsing fails and the method returns false; callers must
                // check the return value.
                optimizer = new RectangularConcreteSectionOptimizer(model, optimizeMethod)
                {
                    ConcretePrices = concretePrices,
                    ReinforcementPrice = reinforcementPrice,
                    ConcreteGWP = concreteGWP,
                    ReinforcementGWP = reinforcementGWP,
                };
                // The && chain stops at the first input that cannot be parsed, and the method then
                // returns false.
                if (HeightInputBox.GetOptions(out List<double>? sectionDepths) && WidthInputBox.GetOptions(out List<double>? sectionWidths) && ConcreteStrengthComboBox.GetConcreteStrengthOptions(out List<string>? concreteStrengths) && SectionOptimizeExtension.GetOptions(ReinforcementSizeValue, out List<double>? barDiameters) && SectionOptimizeExtension.GetOptions(StirrupsSizeValue, out List<double>? stirrupDiameters))
                {
                    // The boxes hold display-unit values, and the optimizer gets SI values.
                    sectionDepths = ConverToSI(sectionDepths);
                    sectionWidths = ConverToSI(sectionWidths);
                    barDiameters = ConverToSI(barDiameters);
                    stirrupDiameters = ConverToSI(stirrupDiameters);

                    var rebars = GetIntsBetween(MinSidesAndTopBottomRebarsValue, MaxSidesAndTopBottomRebarsValue);

                    // These fields are read as SI values directly, so they need no ConverToSI
                    // step.
                    var stirrupSpacings = GetDoublesBetweenInSteps(StirrupsMinSpacingValue.GetSIValue(), StirrupsMaxSpacingValue.GetSIValue(), StirrupsStepSpacingValue.GetSIValue());
                    var stirrupLegs = new List<double?>() { null };

                    // Replaces the price-only optimizer with one holding every option list; the
                    // spreads give the corner, top/bottom and side sizes, and both rebar counts,
                    // separate list copies of the same values.
                    optimizer = new RectangularConcreteSectionOptimizer(model, optimizeMethod)
                    {
                        pHeights = sectionDepths,
                        pWidths = sectionWidths,
                        pConcreteStrengths = concreteStrengths,

                        pStirrupSize = stirrupDiameters,
                        pStirrupSpacing = stirrupSpacings,

                        pCornerSize = [.. barDiameters],
                        pTopBottomSize = [.. barDiameters],
                        pSidesSize = [.. barDiameters],
                        pNumberOfTopBottomRebars = [.. rebars],
                        pNumberOfSidesRebars = [.. rebars],

                        ConcreteCover = _beam.Cover,
                        AggregateSize = _beam.ConcreteStrengthClass.AggregateSize,
                        LongitudinalReinforcement = _beam.LongitudinalReinforcement,
                        StirrupReinforcement = _beam.Stirrups?.Material ?? StandardReinforcement.Y,
                        ConcretePrices = concretePrices,
                        ReinforcementPrice = reinforcementPrice,
                        ConcreteGWP = concreteGWP,
                        ReinforcementGWP = reinforcementGWP,
                    };
                    return true;
                }
                else return false;
            }
            catch (Exception)
            {
                throw;
            }
        }

        private long GetCount(OptimizeMethod optimizeMethod)
        {
            // Empty prices and zero reinforcement price and GWP are passed because only the
            // parameter options matter for the count; if the inputs don't parse, the method
            // returns 0.
            if (((IOptimizeConcreteSections)this).TryCreateConcreteSectionOptimizer(out ConcreteColumnSectionOptimizer? optimizer, model: _model, optimizeMethod: optimizeMethod, concretePrices: [], reinforcementPrice: 0.0, concreteGWP: [], reinforcementGWP: 0.0))
            {
                var values = optimizer.GetParameters().ToList();
                var parameterOptions = new List<List<object>>();
                foreach (var p in values)
                {
                    // Parameters whose options are null or all null are left out, so they don't
                    // affect the count.
                    if (p.ParameterOptions != null && p.ParameterOptions.Any(x => x != null)) parameterOptions.Add(p.ParameterOptions);
                }
                return parameterOptions.GetCombinationsCount();
            }
            else return 0;
        }

        private List<double> ConverToSI(IEnumerable<int>? input)
        {
            // Casts each int to double and reuses the double overload; null input gives an empty
            // list.
            if(input != null) return ConverToSI(input.ToList().ConvertAll(x=>(double)x));           
            else return [];
        }

        private List<double> ConverToSI(IEnumerable<double>? input)
        {
            List<double> converteds = new();
            if(input != null)
            {
                foreach (var item in input)
                {
                    // Each value is converted from the display unit to SI; null input yields an
                    // empty list.
                    converteds.Add(GeometryConverter.GetSIValue(item));
                }
            }
            return converteds;
        }

        private void _PropertyChangedEvent(object? sender, EventArgs e)
        {
            // Hands listeners the GetCount method itself, not a number; each call builds a fresh
            // optimizer from the current inputs.
            InputChangedEvent?.Invoke(this, new CountEventArgs(GetCount));
        }

        private List<int> GetIntsBetween(int minInput, int maxInput)
        {
            var ints = new List<int>();
            // Min and max are swapped if entered backwards, so the order of the two bounds doesn't
            // matter.
            var min = Math.Min(minInput, maxInput);
            var max = Math.Max(minInput, maxInput);
            for (int i = min; i < max; i++)
            {
                ints.Add(i);
            }
            // The loop stops before max, so both bounds are added here, and Distinct removes the
            // repeated min. For 0 and 5 the result is 0,1,2,3,4,5; for 3 and 3 it is just 3.
            ints.Add(min);
            ints.Add(max);
            return ints.Distinct().ToList();
        }

        private List<double> GetDoublesBetweenInSteps(double minInput, double maxInput, double step)
        {
            var doubles = new List<double>();
            var min = Math.Min(minInput, maxInput);
            var max = Math.Max(minInput, maxInput);
            // The step > 0 guard keeps the loop from never ending. With min ≤ 0 no steps are taken
            // and only the two bounds are returned; for 0 to 0.5 the result is 0 and 0.5.
            if (min > 0 && step > 0)
            {
                for (double i = min; i < max; i += step)
                {
                    doubles.Add(i);
                }
            }
            // The loop excludes max, so it is appended here; for 0.05 to 0.50 by 0.01 the result
            // starts 0.05, 0.06 and ends with 0.50.
            doubles.Add(min);
            doubles.Add(max);
            return doubles.Distinct().ToList();
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            PropertyChanged();
        }

        public event EventHandler<CountEventArgs>? InputChangedEvent;

        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // ValueChanged can fire while XAML sets the slider's initial value, before the control
            // is loaded; the IsLoaded check skips those calls.
            if (IsLoaded) PropertyChanged();
        }

        private double GetMinSpacingBetweenSize8Rebars(double dg)
        {
            // Using 8mm reference bar with 1*dmax spacing

            double dmax = 1.0;
            // Added to the aggregate size dg as a clearance.
            double dmin = 0.005;
            // 1.0 × 8 mm gives 0.008, the bar-size candidate.
            double spacingRef = dmax * 8d / 1000d;  // Calculated spacing (8mm bar with dmax)
            
            // Calculate minimum required spacing
            double[] spacingCandidates = new[] {
                spacingRef,
                dg + dmin,
                0.020 // Absolute minimum (20mm)
            };
            
            // The largest candidate is rounded up to the next thousandth. For dg = 0.010 the
            // candidates are 0.008, 0.015 and 0.020, so the spacing is 0.020; any dg up to 0.015
            // gives 0.020.
            double spacing = Math.Ceiling(spacingCandidates.Max() * 1000) / 1000;
            return spacing;
        }

        /// <summary>
        /// Calculates the maximum number of rebars per row based on beam width and minimum spacing requirements
        /// </summary>
        private int GetMaxNumberOfRebars(double width, double concreteCover, double dg)
        {
            // Every bar is counted as 0.008 wide, with one gap fewer than bars. For width 0.30,
            // cover 0.03 and dg 0.010: 0.30 − 0.06 − 0.012 = 0.228, and 0.228 − 0.040 − 0.080 =
            // 0.108 ≥ 0, so the result is 5. For width 0.18, five bars fail but four fit: 0.108 −
            // 0.032 − 0.060 = 0.016. The result is never below 2, even when the width is too
            // small.
            double spacing = GetMinSpacingBetweenSize8Rebars(dg);
            double stirrupDiameter = 0.008; // Assume max stirrup diameter (8mm)
            double tempDiameter = 0.006;    // Temporary bar during cage assembly (6mm)

            // Available width = beam width - 2*cover - 2*temp bars - bar diameters - spacings (closed gap model)
            double availableWidth = width - (2 * concreteCover) - (2 * tempDiameter);

            // Try 5 bars first
            if (availableWidth - (stirrupDiameter * 5) - (spacing * 4) >= 0)
                return 5;

            // Try 4 bars
            if (availableWidth - (stirrupDiameter * 4) - (spacing * 3) >= 0)
                return 4;

            // Try 3 bars
            if (availableWidth - (stirrupDiameter * 3) - (spacing * 2) >= 0)
                return 3;

            // Fallback to 2 bars
            return 2;
        }

        /// <summary>
        /// Calculates the maximum number of rebar layers based on beam height and minimum spacing requirements
        /// </summary>
        private int GetMaxNumberOfLayers(double height, double concreteCover, double dg)
        {
            // Only half the height is used, with fractional gap counts. For height 0.50, cover
            // 0.03 and spacing 0.020: 0.25 − 0.036 = 0.214, and 0.214 − 0.024 − 0.05 ≥ 0, so the
            // result is 3. For height 0.20: 0.064 − 0.016 − 0.03 = 0.018, so the result is 2. It
            // never falls below 1.
            double spacing = GetMinSpacingBetweenSize8Rebars(dg);
            double stirrupDiameter = 0.008; // Assume max stirrup diameter
            double tempDiameter = 0.006;    // Temporary bar during cage assembly (6mm)

            // Available height for rebars = (height/2) - cover - temp bar
            double availableHeightForRebars = (height / 2.0) - concreteCover - tempDiameter;

            // Try 3 layers first
            if (availableHeightForRebars - (stirrupDiameter * 3) - (spacing * 2.5) >= 0)
                return 3;

            // Try 2 layers
            if (availableHeightForRebars - (stirrupDiameter * 2) - (spacing * 1.5) >= 0)
                return 2;

            // Fallback to 1 layer
            return 1;
        }
    }
}
