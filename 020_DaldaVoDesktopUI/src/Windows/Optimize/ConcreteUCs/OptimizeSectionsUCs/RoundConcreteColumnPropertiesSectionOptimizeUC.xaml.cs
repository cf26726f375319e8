/*
 * Collects input ranges for optimizing a round concrete column section and turns them into a
 * RoundConcreteSectionOptimizer. The constructor fills default texts from the given column. It
 * routes the combo box and the base class change event to _PropertyChangedEvent, which raises
 * InputChangedEvent carrying GetCount. TryCreateConcreteSectionOptimizer parses the text inputs,
 * converts them to SI and expands the bar-count and stirrup-spacing ranges into option lists. It
 * returns false when a text fails to parse. GetCount reuses it with empty prices to multiply the
 * option counts.
 */
namespace DaldaVo.DesktopUI.Windows.Optimize.ConcreteUCs.OptimizeSectionsUCs
{
    public partial class RoundConcreteColumnPropertiesSectionOptimizeUC : SharedOptimizeSectionsUsercontrol, IOptimizeConcreteSections
    {
        /// <summary>
        /// Supplies the cover, aggregate size and reinforcement materials passed to each optimizer
        /// built here.
        /// </summary>
        private readonly DaldaVo.Library.Models.ColumnProperties.RoundConcreteColumnProperties _beam;
        private readonly DaldaVo.Library.Models.DaldaVoModel _model;
        public RoundConcreteColumnPropertiesSectionOptimizeUC(DaldaVo.Library.Models.ColumnProperties.RoundConcreteColumnProperties beam, DaldaVo.Library.Models.DaldaVoModel model)
        {
            // The diameter list starts with just the column's own diameter.
            DiameterValue = GetDefaultInput([beam.Diameter]);
            DiameterMinSpacingValue = DaldaVo.DesktopUI.Services.UnitService.GeometryConverter.CreateValueWithUnit(beam.Diameter);
            DiameterMaxSpacingValue = DaldaVo.DesktopUI.Services.UnitService.GeometryConverter.CreateValueWithUnit(beam.Diameter);
            DiameterStepSpacingValue = DaldaVo.DesktopUI.Services.UnitService.GeometryConverter.CreateValueWithUnit(0.05);
            // GetDefaultInput drops duplicates and sorts, so the column's rebar diameter appears
            // once even when it matches a standard size.
            ReinforcementSizeValue = GetDefaultInput([0.008, 0.010, 0.012, 0.014, 0.016, 0.020, beam.RebarDiameter]);
            MinRebarsValue = 4;
            MaxRebarsValue = 10;
            // Without stirrups the 8 mm default is used, which collapses into the 8 mm already
            // listed.
            StirrupsSizeValue = GetDefaultInput([beam.Stirrups?.Diameter ?? 0.008, 0.006, 0.008]);
            StirrupsMinSpacingValue = DaldaVo.DesktopUI.Services.UnitService.GeometryConverter.CreateValueWithUnit(0.05);
            StirrupsMaxSpacingValue = DaldaVo.DesktopUI.Services.UnitService.GeometryConverter.CreateValueWithUnit(0.5);
            StirrupsStepSpacingValue = DaldaVo.DesktopUI.Services.UnitService.GeometryConverter.CreateValueWithUnit(0.01);
            // The defaults are assigned before InitializeComponent so they are in place when the
            // XAML is built.
            InitializeComponent();
            // The selection is set before the handler is attached, so setting it raises no input
            // change.
            ConcreteStrengthComboBox.SetSelectedOptions([beam.ConcreteStrengthClass.Name]);
            ConcreteStrengthComboBox.SelectedChangedEvent += _PropertyChangedEvent;
            // PropertyChangedEvent is attached after MinRebarsValue and MaxRebarsValue are first
            // set, so those assignments reach no listener.
            PropertyChangedEvent += _PropertyChangedEvent;
            _beam = beam;
            _model = model;
        }

        public event EventHandler<DaldaVo.DesktopUI.EventArguments.CountEventArgs>? InputChangedEvent;

        public string DiameterValue { get; set; }
        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> DiameterMinSpacingValue { get; }
        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> DiameterMaxSpacingValue { get; }
        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> DiameterStepSpacingValue { get; }
        public string ReinforcementSizeValue { get; set; }
        // The bar counts are typed in plain text boxes; a change is an input change like the
        // others, so the optimizer is built again with it.
        private int _minRebarsValue;
        private int _maxRebarsValue;
        /// <summary>
        /// Each assignment raises the base PropertyChanged, which becomes an InputChangedEvent with
        /// a fresh count.
        /// </summary>
        public int MinRebarsValue { get => _minRebarsValue; set { _minRebarsValue = value; PropertyChanged(); } }
        public int MaxRebarsValue { get => _maxRebarsValue; set { _maxRebarsValue = value; PropertyChanged(); } }
        public string StirrupsSizeValue { get; set; }
        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> StirrupsMinSpacingValue { get; }
        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> StirrupsMaxSpacingValue { get; }
        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> StirrupsStepSpacingValue { get; }
        public string GeometryUnit => DaldaVo.DesktopUI.Services.UnitService.GeometryConverter.DisplayUnit;

        bool IOptimizeConcreteSections.TryCreateConcreteSectionOptimizer(out DaldaVo.Library.GeneticOptimization.Models.ConcreteColumnSectionOptimizer optimizer, DaldaVo.Library.Models.DaldaVoModel model, DaldaVo.Library.GeneticOptimization.Enums.OptimizeMethod optimizeMethod, Dictionary<string, double> concretePrices, double reinforcementPrice, Dictionary<string, double> concreteGWP, double reinforcementGWP)
        {
            try
            {

                // Assigned first so the out parameter holds an optimizer with prices only when a
                // text fails to parse and false is returned.
                optimizer = new DaldaVo.Library.GeneticOptimization.Models.RoundConcreteSectionOptimizer(model, optimizeMethod)
                {
                    ConcretePrices = concretePrices,
                    ReinforcementPrice = reinforcementPrice,
                    ConcreteGWP = concreteGWP,
                    ReinforcementGWP = reinforcementGWP
                };

                // Parsing stops at the first text that fails. The diameter comes from the
                // DiameterInputBox control, not from the DiameterValue string.
                if (DiameterInputBox.GetOptions(out var diameter) &&
                    ConcreteStrengthComboBox.GetConcreteStrengthOptions(out var concreteStrength) &&
                    ReinforcementSizeValue.GetOptions(out var rebarSize) &&
                    StirrupsSizeValue.GetOptions(out var stirrupSize))
                {
                    // Each number is converted from the display unit to SI through
                    // GeometryConverter.GetSIValue.
                    diameter = ConverToSI(diameter);
                    rebarSize = ConverToSI(rebarSize);
                    stirrupSize = ConverToSI(stirrupSize);

                    LogService.Logger.Info($"{diameter.Count}; {concreteStrength.Count}; {rebarSize.Count}; {MinRebarsValue} - {MaxRebarsValue}; {stirrupSize.Count}; {StirrupsMinSpacingValue} - {StirrupsMaxSpacingValue} - {StirrupsStepSpacingValue};");



                    // With the defaults 4 and 10 this yields the counts 4 to 10, seven options.
                    var nrOfRebars = GetIntsBetween(MinRebarsValue, MaxRebarsValue);
                    var stirrupSpacing = GetDoublesBetweenInSteps(StirrupsMinSpacingValue.GetSIValue(), StirrupsMaxSpacingValue.GetSIValue(), StirrupsStepSpacingValue.GetSIValue());

                    List<double?> rebarDiameterOptions = [null];

                    // Replaces the price-only optimizer with one carrying every parameter list and
                    // the column's fixed properties.
                    optimizer = new DaldaVo.Library.GeneticOptimization.Models.RoundConcreteSectionOptimizer(model, optimizeMethod)
                    {
                        pDiameter = diameter, //Diameter
                        pConcreteStrengths = concreteStrength, //Concrete Strength
                        pRebarSize = rebarSize.ToList(), // Rebar Size 
                        pNumberOfRebars = nrOfRebars.ToList(), // Number of Rebars
                        ConcreteCover = _beam.Cover,
                        AggregateSize = _beam.ConcreteStrengthClass.AggregateSize,
                        LongitudinalReinforcement = _beam.LongitudinalReinforcement,
                        pStirrupSize = stirrupSize, // Stirrup size
                        pStirrupSpacing = stirrupSpacing, // Stirrup spacing
                        StirrupReinforcement = _beam.Stirrups?.Material ?? DaldaVo.Library.Models.Materials.Concrete.StandardReinforcement.Y,
                        ConcretePrices = concretePrices,
                        ReinforcementPrice = reinforcementPrice,
                        ConcreteGWP = concreteGWP,
                        ReinforcementGWP = reinforcementGWP
                    };
                    return true;
                }
                else
                {
                    LogService.Logger.Info($"TryCreatereinforcedSection Return false");
                    return false;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged with any inner exception and rethrown, so GetCount and
                // other callers still see it.
                LogService.Logger.Error($"Error creating beam optimizer: {ex.Message}");
                LogService.Logger.Debug($"Stack Trace: {ex.StackTrace}");
                if (ex.InnerException is not null)
                {
                    LogService.Logger.Error($"Inner Exception: {ex.InnerException.Message}");
                    LogService.Logger.Debug($"Inner Stack Trace: {ex.InnerException.StackTrace}");
                }
                throw;
            }
        }

        /// <summary>
        /// Builds a throwaway optimizer with empty price and GWP data and multiplies the option
        /// counts of parameters that hold a non-null option. Counts of 2, 3 and 7 give 42.
        /// Unparsable input gives 0.
        /// </summary>
        private long GetCount(DaldaVo.Library.GeneticOptimization.Enums.OptimizeMethod optimizeMethod)
        {
            if ((this as IOptimizeConcreteSections).TryCreateConcreteSectionOptimizer(out var optimizer, _model, optimizeMethod, new Dictionary<string, double>(), 0, new Dictionary<string, double>(), 0))
            {
                var parameters = optimizer.GetParameters().ToList();

                List<List<object>> parameterOptions = [];
                foreach (var item in parameters)
                {
                    if (item.ParameterOptions != null && item.ParameterOptions.Any(x => x != null))
                        parameterOptions.Add(item.ParameterOptions as List<object>);
                }
                return parameterOptions.GetCombinationsCount();
            }
            return 0;
        }

        /// <summary>
        /// Widens the ints to doubles and defers to the double overload. Null gives an empty list.
        /// </summary>
        private List<double> ConverToSI(IEnumerable<int>? input)
        {
            if (input != null)
                return ConverToSI(input.ToList().ConvertAll(x => (double)x));
            return [];
        }

        /// <summary>
        /// Null gives an empty list rather than an exception.
        /// </summary>
        private List<double> ConverToSI(IEnumerable<double>? input)
        {
            List<double> output = [];
            if (input != null)
            {
                foreach (var item in input)
                {
                    output.Add(DaldaVo.DesktopUI.Services.UnitService.GeometryConverter.GetSIValue(item));
                }
            }
            return output;
        }

        private void _PropertyChangedEvent(object? sender, EventArgs e)
        {
            // Passes the GetCount method itself, not a number, in the event arguments.
            InputChangedEvent?.Invoke(this, new DaldaVo.DesktopUI.EventArguments.CountEventArgs(GetCount));
        }

        /// <summary>
        /// The ends may come in either order. The loop stops short of max, so max is added
        /// afterwards, and Distinct drops the repeated min. Thus (10, 4) gives 4 to 10, and (5, 5)
        /// gives just 5.
        /// </summary>
        private List<int> GetIntsBetween(int minInput, int maxInput)
        {
            List<int> options = [];
            int min = Math.Min(minInput, maxInput);
            int max = Math.Max(minInput, maxInput);
            for (int i = min; i < max; i++)
            {
                options.Add(i);
            }
            options.Add(min);
            options.Add(max);
            return [.. options.Distinct()];
        }

        /// <summary>
        /// Steps only when min and step are positive; otherwise only the two ends are returned.
        /// Values come from repeated addition, so they can carry small rounding errors, and
        /// Distinct only removes exact repeats.
        /// </summary>
        private List<double> GetDoublesBetweenInSteps(double minInput, double maxInput, double step)
        {
            List<double> options = [];
            double min = Math.Min(minInput, maxInput);
            double max = Math.Max(minInput, maxInput);

            if (min > 0 && step > 0)
            {
                for (double i = min; i < max; i += step)
                {
                    options.Add(i);
                }
            }
            options.Add(min);
            options.Add(max);

            return [.. options.Distinct()];
        }

        private void CheckBox_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            // A checkbox change counts as an input change and raises a new count.
            PropertyChanged();
        }

        private void Slider_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            // Slider changes before the control is loaded, such as those set while the XAML loads,
            // raise nothing.
            if (IsLoaded)
                PropertyChanged();
        }

        /// <summary>
        /// Takes the largest of an 8 mm bar, aggregate size plus 5 mm, and 20 mm, rounded up to
        /// whole millimetres. With a 10 mm aggregate the 20 mm floor wins.
        /// </summary>
        private double GetMinSpacingBetweenSize8Rebars(double dg)
        {
            double kFactor = 1.0f;
            double dAgg = 5d / 1000d;
            double[] MinSpacing =
            [
                kFactor * 8 / 1000f,
                dg + dAgg,
                0.020 // Minimum distance of 20 mm according to 8.2 Minimum spacing of reinforcement
            ];

            var dMin = Math.Ceiling(MinSpacing.Max() * 1000) / 1000;

            return dMin;
        }

        /// <summary>
        /// Tries 5, then 4, then 3 bars per side. Each test takes from the width two covers, two 6
        /// mm paddings, n 8 mm bars and n−1 spacings. With width 0.3, cover 0.03 and spacing 0.02,
        /// 5 leaves 0.108, so 5 is returned; if none fits, 2 is returned.
        /// </summary>
        private int GetMaxNumberOfRebars(double width, double concreteCover, double dg)
        {
            double spacingBetweenRebars = GetMinSpacingBetweenSize8Rebars(dg);
            double stirrupDiameter = 0.008;
            double paddingBetweenACnStirrup = 0.006;
            bool fiveRebarsSideIsPossible = width - (2 * concreteCover) - (2 * paddingBetweenACnStirrup) - (stirrupDiameter * 5) - (spacingBetweenRebars * 4) >= 0;
            bool fourRebarsSideIsPossible = width - (2 * concreteCover) - (2 * paddingBetweenACnStirrup) - (stirrupDiameter * 4) - (spacingBetweenRebars * 3) >= 0;
            bool threeRebarsSideIsPossible = width - (2 * concreteCover) - (2 * paddingBetweenACnStirrup) - (stirrupDiameter * 3) - (spacingBetweenRebars * 2) >= 0;
            if (fiveRebarsSideIsPossible)
            {
                return 5;
            }
            else if (fourRebarsSideIsPossible)
            {
                return 4;
            }
            else if (threeRebarsSideIsPossible)
            {
                return 3;
            }
            else //Atleast do 2 rebars on the outside of a side
            {
                return 2;
            }
        }

        /// <summary>
        /// Works on half the height: cover, one padding, n bars of 8 mm and n−0.5 spacings. With
        /// height 0.2, cover 0.03 and spacing 0.02, three layers fall short by 0.01 and two leave
        /// 0.018, so 2 is returned.
        /// </summary>
        private int GetMaxNumberOfLayers(double height, double concreteCover, double dg)
        {
            double spacingBetweenRebars = GetMinSpacingBetweenSize8Rebars(dg);
            double stirrupDiameter = 0.008;
            double paddingBetweenACnStirrup = 0.006;
            bool threeLayersIsPossible = height / 2 - concreteCover - paddingBetweenACnStirrup - (stirrupDiameter * 3) - (spacingBetweenRebars * 2.5) >= 0;
            bool twoLayersIsPossible = height / 2 - concreteCover - paddingBetweenACnStirrup - (stirrupDiameter * 2) - (spacingBetweenRebars * 1.5) >= 0;
            if (threeLayersIsPossible)
            {
                return 3;
            }
            else if (twoLayersIsPossible)
            {
                return 2;
            }
            else
            {
                return 1;
            }
        }
    }
}
