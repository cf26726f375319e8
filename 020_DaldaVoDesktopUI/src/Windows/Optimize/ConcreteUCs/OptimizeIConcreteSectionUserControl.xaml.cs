/*
 * Hosts the concrete column optimisation view: it embeds a shape-specific input control, draws the
 * section, plots search progress and switches buttons between idle and running states.
 * SetParametricSection must run first, because it picks the input control that
 * GetSectionOptimizeParameters uses to build the optimizer. The optimizer is cached and rebuilt
 * only when the input control, model, method or one of the stored price and GWP values changes. An
 * input change from the embedded control also clears the cache. The optimise and cancel buttons
 * only raise events, so the host window runs the search and reports back through UpdateGraf,
 * DisplayErrorGraph, SetSummery and SetOptimizeAsDone.
 */
using DaldaVo.DesktopUI.UserControls;
using DaldaVo.DesktopUI.Windows.Optimize.ConcreteUCs.OptimizeSectionsUCs;
using DaldaVo.Library.GeneticOptimization.Enums;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.DesktopUI.Windows.Optimize.ConcreteUCs.Settings;
using DaldaVo.DesktopUI.EventArguments;
using PolyOptimization.DesktopUI.Library.Windows;
using ScottPlot;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DaldaVo.DesktopUI.Services;
using PolyOptimization.GeneticOptimization.Models;
using GarveZa.Library;
using GarveZa.Library.Units;
using Exceptionless;

namespace DaldaVo.DesktopUI.Windows.Optimize.ConcreteUCs
{
    /// <summary>
    /// Interaction logic for OptimizeIConcreteSectionUserControl.xaml
    /// </summary> 
    public partial class OptimizeIConcreteSectionUserControl : UserControl
    {
        /// <summary>
        /// Starts as an empty rectangular section so UserControl_Loaded has something to draw
        /// before SetParametricSection supplies the model's section.
        /// </summary>
        private ConcreteColumnProperties _section;
        /// <summary>
        /// Overwritten by the CO2 and cost button handlers before OptimiseEvent is raised; it is
        /// part of the optimizer cache key.
        /// </summary>
        private OptimizeMethod _selectedOptimizeMethod = OptimizeMethod.OptimizeForAsPlusLayup;
        private DaldaVo.Library.GeneticOptimization.Models.ConcreteColumnSectionOptimizer? _optimizer;
        /// <summary>
        /// Tuple of the inputs the cached optimizer was built from; it stays null until the first
        /// build.
        /// </summary>
        private object? _optimizerKey;

        public OptimizeIConcreteSectionUserControl()
        {
            InitializeComponent();
            _section = new RectangularConcreteColumnProperties();

            // sets up the section drawing
            SectionCanvas.ShowAxis = true;
            SectionCanvas.ShowShearCenter = true;
            SectionCanvas.ShowMeasurements = true;
            SetUpGraph();
        }

        public event EventHandler<EventArgs>? OptimiseEvent;
        public event EventHandler<EventArgs>? CancelOptimiseEvent;

        internal IOptimizeConcreteSections UserControl { get; set; }

        public void SetParametricSection(DaldaVoModel model)
        {
            if (model.ColumnProperties is ConcreteColumnProperties section)
            {
                _section = section;
            }

            SetSelectedSection(_section);

            // Picks the input control by the runtime type of the section; any other concrete
            // section type throws NotSupportedException.
            UserControl = _section switch
            {
                RectangularConcreteColumnProperties rectangularConcreteSectionModel => new RectangularConcreteSectionOptimizeUC(rectangularConcreteSectionModel, model),
                RoundConcreteColumnProperties circularConcreteColumnSectionModel => new RoundConcreteColumnPropertiesSectionOptimizeUC(circularConcreteColumnSectionModel, model),
                ConcreteWallProperties concreteWallProperties => new ConcreteWallColumnPropertiesSectionOptimizeUC(concreteWallProperties, model),
                _ => throw new NotSupportedException($"Unsupported section type: {_section?.GetType().Name}")
            };

            // Must follow the assignment above, since SetUserControl throws when UserControl is
            // null.
            SetUserControl();
        }

        public void DrawSection(ConcreteColumnProperties section)
        {
            SectionCanvas.DrawConcreteSectionForFire(section, null);
        }

        public void SetSelectedSection(ConcreteColumnProperties section)
        {
            _section = section;
        }

        public void ClearSolutionMessageText()
        {
            SolutionMessage.Visibility = Visibility.Hidden;
        }

        public void SetSolutionMessageText(string text, System.Windows.Media.Brush color)
        {
            SolutionMessage.Text = text;
            SolutionMessage.Foreground = color;
            SolutionMessage.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Plots the points with the left axis ticks and label hidden, unlike UpdateGraf, and puts
        /// the buttons in the running state.
        /// </summary>
        public void DisplayErrorGraph(List<Coordinates> coordinates)
        {
            // clears the plot
            WpfPlot1.Plot.Clear();

            // adds a new plot and updates the graph
            var scatter = WpfPlot1.Plot.Add.Scatter(coordinates);
            scatter.MarkerSize = 3;
            WpfPlot1.Plot.Axes.AutoScale();
            WpfPlot1.Plot.Axes.Left.TickLabelStyle.IsVisible = false;
            WpfPlot1.Plot.Axes.Left.MajorTickStyle.Length = 0;
            WpfPlot1.Plot.Axes.Left.MinorTickStyle.Length = 0;
            WpfPlot1.Plot.Axes.Left.Label.Text = "";
            WpfPlot1.Refresh();
            SetButtonsAsCancel();
        }

        public void UpdateGraf(List<Coordinates> coordinates, string leftAxisText)
        {
            // clears the plot
            WpfPlot1.Plot.Clear();

            // adds a new plot and updates the graph
            var scatter = WpfPlot1.Plot.Add.Scatter(coordinates);
            scatter.MarkerSize = 3;
            WpfPlot1.Plot.Axes.AutoScale();
            WpfPlot1.Plot.Axes.Left.TickLabelStyle.IsVisible = true;
            WpfPlot1.Plot.Axes.Left.MajorTickStyle.Length = 4;
            WpfPlot1.Plot.Axes.Left.MinorTickStyle.Length = 2;
            WpfPlot1.Plot.Axes.Left.Label.Text = leftAxisText;
            // Applied after AutoScale so the bottom axis starts at zero whatever range the data
            // has.
            WpfPlot1.Plot.Axes.Bottom.Min = 0;
            WpfPlot1.Refresh();
            SetButtonsAsCancel();
        }

        public OptimizeMethod GetOptimizeMethod() => _selectedOptimizeMethod;

        /// <summary>
        /// The optimizer for the current input, method and stored prices and GWP values; the same
        /// instance is handed out until one of them changes. Null when the input is not valid.
        /// </summary>
        internal DaldaVo.Library.GeneticOptimization.Models.ConcreteColumnSectionOptimizer? GetSectionOptimizeParameters(DaldaVoModel model)
        {
            var prices = OptimizeSettingsDataAccessService.GetPrizeOrDefault();
            var gwp = OptimizeSettingsDataAccessService.GetGWPOrDefault();
            double reinforcementPrice = OptimizeSettingsDataAccessService.GetReinforcementPrizeOrDefault();
            double reinforcementGWP = OptimizeSettingsDataAccessService.GetReinforcementGWPOrDefault();
            var key = (UserControl, model, _selectedOptimizeMethod, prices, gwp, reinforcementPrice, reinforcementGWP);

            // The null check comes first, so the null _optimizerKey is never dereferenced before
            // the first build. A null optimizer is always rebuilt, so invalid input is retried on
            // every call. Otherwise the new key is compared with the stored one element by element
            // through tuple Equals.
            if (_optimizer == null || !_optimizerKey.Equals(key))
            {
                // Yields null when no input control is set or TryCreateConcreteSectionOptimizer
                // reports failure. The key is stored either way.
                _optimizer = UserControl != null && UserControl.TryCreateConcreteSectionOptimizer(out var optimizer, model, _selectedOptimizeMethod, prices, reinforcementPrice, gwp, reinforcementGWP)
                    ? optimizer : null;
                _optimizerKey = key;
            }
            return _optimizer;
        }

        /// <summary>
        /// Clears the graph for a new search.
        /// </summary>
        internal void ResetGraf()
        {
            WpfPlot1.Plot.Clear();
            SetUpGraph();
            WpfPlot1.Refresh();
        }

        internal void SetSummery(OptimizeResultModel? model)
        {
            // Shows an empty summary when the model or its ResultString is null.
            Summery.Text = model?.ResultString ?? "";
        }

        /// <summary>
        /// Undoes SetButtonsAsCancel and also shows the solution message.
        /// </summary>
        internal void SetOptimizeAsDone()
        {
            SolutionMessage.Visibility = Visibility.Visible;
            OptimiseCO2Button.Visibility = Visibility.Visible;
            OptimiseCostButton.Visibility = Visibility.Visible;
            CancelButton.Visibility = Visibility.Hidden;
            SectionProgressBar.Visibility = Visibility.Hidden;
            OptimizationWarning.Visibility = Visibility.Hidden;
        }

        private void SetUserControl()
        {
            if (UserControl is null)
                throw new Exception("UserControl must be set");
            //first remove the oldt event if it is there
            UserControl.InputChangedEvent -= UserControl_InputChangedEvent;

            // adds the viewmodel to the matching usercontrol
            ParametricISectionStack.Children.Clear();
            // The cast throws InvalidCastException if the IOptimizeConcreteSections implementation
            // is not a WPF UserControl.
            ParametricISectionStack.Children.Add((UserControl)UserControl);
            SectionCanvas.DrawConcreteSectionForFire(_section, null);

            // updates the event that should be fired when the count changes
            UserControl.InputChangedEvent += UserControl_InputChangedEvent;
        }

        private void SetUpGraph()
        {
            // sets the axis
            WpfPlot1.Plot.Axes.SetLimits(0, 20, 0, 20);
            WpfPlot1.Plot.Axes.DefaultGrid.IsVisible = false;
            // Turns off mouse panning and zooming, so the plot only changes through code.
            WpfPlot1.Plot.PlotControl.UserInputProcessor.Disable();
            WpfPlot1.Plot.ScaleFactor = 0.95;

            // sets the axis label
            WpfPlot1.Plot.Axes.Left.Label.Text = "";
            WpfPlot1.Plot.Axes.Left.Label.Bold = false;
        }

        /// <summary>
        /// Puts the view in the running state: the optimise buttons are hidden, and cancel, the
        /// progress bar and the warning are shown.
        /// </summary>
        private void SetButtonsAsCancel()
        {
            OptimiseCO2Button.Visibility = Visibility.Hidden;
            OptimiseCostButton.Visibility = Visibility.Hidden;
            CancelButton.Visibility = Visibility.Visible;
            SectionProgressBar.Visibility = Visibility.Visible;
            OptimizationWarning.Visibility = Visibility.Visible;
        }

        private void UserControl_InputChangedEvent(object sender, CountEventArgs e)
        {
            // The n0 format adds group separators and no decimals, so 12345 shows as "12,345" in
            // an English culture. The count depends on the currently selected method.
            SectionCountTextBlock.Text = $"Total options: {e.Count(GetOptimizeMethod()):n0}";
            // A new input needs a new optimizer.
            _optimizer = null;
        }

        private void CO2OptimiseButton_Click(object sender, RoutedEventArgs e)
        {
            // Set before OptimiseEvent is raised so a handler that calls
            // GetSectionOptimizeParameters builds for the new method.
            _selectedOptimizeMethod = OptimizeMethod.OptimizeForC02;
            SetButtonsAsCancel();
            OptimiseEvent?.Invoke(this, EventArgs.Empty);
        }

        private void CostOptimiseButton_Click(object sender, RoutedEventArgs e)
        {
            _selectedOptimizeMethod = OptimizeMethod.OptimizeForCost;
            SetButtonsAsCancel();
            OptimiseEvent?.Invoke(this, EventArgs.Empty);
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // The UI returns to idle right after the event is raised, without waiting for the
            // search to stop.
            CancelOptimiseEvent?.Invoke(this, EventArgs.Empty);
            SetOptimizeAsDone();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            SectionCanvas.DrawConcreteSectionForFire(_section, null);
        }

        private void SettingsButton_Click(object sender, RoutedEventArgs e)
        {
            // Loads the stored or default prices and GWP values so the dialog opens with the
            // current settings.
            var sections = SettingValue.GetSettingValues(OptimizeSettingsDataAccessService.GetPrizeOrDefault(), OptimizeSettingsDataAccessService.GetGWPOrDefault(), UnitService.RelativeDeflectionConverter);
            double dblGWP = OptimizeSettingsDataAccessService.GetReinforcementGWPOrDefault();
            double dblPrize = OptimizeSettingsDataAccessService.GetReinforcementPrizeOrDefault();

            OptimizeConcreteSettingsWindow window = new(sections, dblGWP, dblPrize, UnitService.RelativeDeflectionConverter)
            {
                Owner = Window.GetWindow(this)
            };
            // Saves nothing unless the dialog returns true.
            if (window.ShowDialog() == true)
            {
                try
                {
                    // Saves run in order, so a failure leaves the earlier values saved and skips
                    // the rest. The exception is reported to Exceptionless and not rethrown.
                    OptimizeSettingsDataAccessService.SavePrizeOrDeleteIfDefault(SettingValue.GetPriceDictionary(window.SettingValues));
                    // The reinforcement values are stored in SI units through GetSIValue.
                    OptimizeSettingsDataAccessService.SaveReinforcementPrizeOrDeleteIfDefault(window.ReinforcementPrizeValue.GetSIValue());
                    OptimizeSettingsDataAccessService.SaveGWPOrDeleteIfDefault(SettingValue.GetGWPDictionary(window.SettingValues));
                    OptimizeSettingsDataAccessService.SaveReinforcementGWPOrDeleteIfDefault(window.ReinforcementGWPValue.GetSIValue());
                }
                catch (Exception ex)
                {
                    ex.ToExceptionless().Submit();
                }
            }
        }
    }
}
