/*
 * A WPF window shows a steel section's properties, geometry, drawing and stress points. Each
 * constructor takes a plain, effective or tapered section, picks a matching detail view model
 * through a type switch, builds the XAML content and fills the detail lists through the unit
 * service. It then draws the section and loads the stress-point table. Toggling a display checkbox
 * redraws from the current checkbox states, and uses the effective section when one was given. For
 * tapered sections, a relative-location box is clamped to 0..1 and moves the view model along the
 * member, which refreshes the drawing, the properties and the stress table. Enter closes the
 * window, and choosing a stress-point row highlights the matching point in the drawing.
 */
using MiviZo.Steel.DesktopUI.Library.Drawings;
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails;
using MiviZo.Steel.DesktopUI.Library.Windows.SectionDetails.ViewModels;
using MiviZo.Steel.Library.Models.Sections;
using MiviZo.Steel.Library.Models.Sections.EffectiveSections;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using MiviZo.Steel.DesktopUI.Library.UserControls;
using MiviZo.Steel.Library.Models;

namespace MiviZo.Steel.DesktopUI.Library.Windows {
    /// <summary>
    /// Interaction logic for SectionDetailsWindow.xaml
    /// </summary>
    public partial class SectionDetailsWindow : Window {

        /// <summary>
        /// A dimensionless value that starts at 0. Field initializers run before the constructor
        /// body, so the tapered view model is first built at relative location 0.
        /// </summary>
        public ValueWithUnit<GarveZa.Library.Units.Number> LocationValue { get; } = new UnitConverter<GarveZa.Library.Units.Number>() { SelectedUnit = new UnitSettings<Number>() { DefaultUnit = Number.Decimals } }.CreateValueWithUnit(0);
        /// <summary>
        /// Kept for later refreshes of the stress grid and the property list. The first and third
        /// constructors accept null here, and later uses dereference it with the null-forgiving
        /// operator.
        /// </summary>
        UnitService? _unitService;
        /// <summary>
        /// The stress-point drawing that is now highlighted, held so it can be reset to its default
        /// look when another row is chosen.
        /// </summary>
        StressPointDrawing? _selectedStress;

        /// <summary>
        /// ShowStressPoints and Model are set before InitializeComponent. The named XAML elements
        /// (SectionDrawing, the detail lists, the grid) exist only after InitializeComponent, so
        /// every use of them comes after that call.
        /// </summary>
        public SectionDetailsWindow(ISection section, UnitService? unitService, bool showStressPoints = true) {
            ShowStressPoints = showStressPoints;
            Model = GetSectionDetailViewModel(section);
            InitializeComponent();
            // Handled in the preview phase at window level, so Enter closes the window whatever
            // control has focus. Setting Handled stops further processing of the key.
            PreviewKeyDown += (s, e) => {
                if(e.Key == Key.Enter) {
                    Close();
                    e.Handled = true;
                }
            };
            _unitService = unitService;
            SectionDrawing.SetUnitService(unitService!);
            PropertySectionDetailList.SetDetails(Model.GetSectionParameters(unitService!));
            GeometriSectionDetailList.SetDetails(Model.GetSectionGeometri(unitService!));
            WindowTitle.Text = section.Name;
            this.Title = section.Name;
            SetSectionDrawing(Model.Section);
            // A NotImplementedException raised while reading or loading the stress points
            // collapses the stress-point UI instead of failing the window. Any other exception
            // propagates out of the constructor.
            try {
                SetStressPointsDataGrid(Model.Section.StressPoints);
            }
            catch(NotImplementedException) {
                HideStressPoints();
            }
            catch(Exception) {
                throw;
            }
        }
        /// <summary>
        /// The base section drives Model, so the main lists show the gross properties. A second
        /// view model fills the extra effective-properties list, which only this constructor makes
        /// visible. The drawing and the stress points come from the effective section itself.
        /// </summary>
        public SectionDetailsWindow(IEffectiveSection effectiveSection, UnitService unitService, bool showStressPoints = true) {
            ShowStressPoints = showStressPoints;
            Model = GetSectionDetailViewModel(effectiveSection.BaseSection);
            InitializeComponent();
            PreviewKeyDown += (s, e) => {
                if(e.Key == Key.Enter) {
                    Close();
                    e.Handled = true;
                }
            };
            _unitService = unitService;
            SectionDrawing.SetUnitService(unitService);
            PropertySectionDetailList.SetDetails(Model.GetSectionParameters(unitService));
            GeometriSectionDetailList.SetDetails(Model.GetSectionGeometri(unitService));
            WindowTitle.Text = effectiveSection.BaseSection.Name;
            this.Title = effectiveSection.BaseSection.Name;
            EffectivePropertySectionBorder.Visibility = Visibility.Visible;
            EffectiveModel = new IEffectiveSectionDetailViewModel(effectiveSection);
            // Reads the field set a few lines above, which here always holds the non-nullable
            // parameter.
            EffectiveSectionPropertyDetailList.SetDetails(EffectiveModel.GetSectionParameters(_unitService));
            SetSectionDrawing(effectiveSection);
            try {
                SetStressPointsDataGrid(effectiveSection.StressPoints);
            }
            catch(NotImplementedException) {
                HideStressPoints();
            }
            catch(Exception) {
                throw;
            }
        }
        /// <summary>
        /// Model is built at the initial location 0. The location box is shown, and its change
        /// handler is attached only in this constructor, after the first drawing is made.
        /// </summary>
        public SectionDetailsWindow(ITaperedSection section, UnitService? unitService, bool showStressPoints = true) {
            ShowStressPoints = showStressPoints;
            Model = GetSectionDetailViewModel(section);
            InitializeComponent();
            PreviewKeyDown += (s, e) => {
                if(e.Key == Key.Enter) {
                    Close();
                    e.Handled = true;
                }
            };
            _unitService = unitService;
            SectionDrawing.SetUnitService(unitService!);
            PropertySectionDetailList.SetDetails(Model.GetSectionParameters(unitService!));
            GeometriSectionDetailList.SetDetails(Model.GetSectionGeometri(unitService!));
            WindowTitle.Text = section.Name;
            this.Title = section.Name;
            LocationBox.Visibility = Visibility.Visible;
            SetSectionDrawing(Model.Section);
            LocationValue.PropertiesChangedEvent += LocationValue_PropertyChanged;
            try {
                SetStressPointsDataGrid(Model.Section.StressPoints);
            }
            catch(NotImplementedException) {
                HideStressPoints();
            }
            catch(Exception) {
                throw;
            }
        }
        /// <summary>
        /// Assigned once per window. For a tapered section, its relative location changes later
        /// through the location handler.
        /// </summary>
        public ISectionDetailViewModel Model { get;  }
        /// <summary>
        /// Non-null only when the window was built from an effective section. The parameterless
        /// SetSectionDrawing uses this to choose which section to redraw.
        /// </summary>
        public IEffectiveSectionDetailViewModel? EffectiveModel { get; }
        /// <summary>
        /// When false, the stress-point grid and its checkbox are hidden, whatever data the section
        /// has.
        /// </summary>
        public bool ShowStressPoints { get; }
        #region Private
        /// <summary>
        /// Copies the four checkbox states into the drawing before it draws. An unset (null)
        /// IsChecked counts as false.
        /// </summary>
        private void SetSectionDrawing(ISection section) {
            SectionDrawing.ShowAxis = ShowAxisCheckBox.IsChecked.GetValueOrDefault();
            SectionDrawing.ShowMeasurements = ShowMeasurementsCheckBox.IsChecked.GetValueOrDefault();
            SectionDrawing.ShowShearCenter = ShowShearCenterCheckBox.IsChecked.GetValueOrDefault();
            SectionDrawing.ShowStressPoints = ShowStressPointsCheckBox.IsChecked.GetValueOrDefault();
            SectionDrawing.DrawSteelSection(section);
        }
        /// <summary>
        /// Overload for effective sections. It applies the same four flags, then draws through the
        /// effective-section overload of DrawSteelSection.
        /// </summary>
        private void SetSectionDrawing(IEffectiveSection section) {
            SectionDrawing.ShowAxis = ShowAxisCheckBox.IsChecked.GetValueOrDefault();
            SectionDrawing.ShowMeasurements = ShowMeasurementsCheckBox.IsChecked.GetValueOrDefault();
            SectionDrawing.ShowShearCenter = ShowShearCenterCheckBox.IsChecked.GetValueOrDefault();
            SectionDrawing.ShowStressPoints = ShowStressPointsCheckBox.IsChecked.GetValueOrDefault();
            SectionDrawing.DrawSteelSection(section);
        }
        /// <summary>
        /// Used by the checkbox handler. Model.Section is read each time, so for a tapered section
        /// it reflects the current relative location.
        /// </summary>
        private void SetSectionDrawing() {
            if(EffectiveModel != null) {
                this.SetSectionDrawing(EffectiveModel.EffectiveSection);
            }
            else {
                SetSectionDrawing(Model.Section);
            }
        }
        /// <summary>
        /// Sets the column headers with the current display units, then wraps each stress point in
        /// a view model. A fresh list replaces the grid's ItemsSource on every call, so a refresh
        /// after a location change drops the old rows. An empty list gives an empty grid.
        /// </summary>
        void SetStressPointsDataGrid(List<StressPoint> stressPoints) {
            if(ShowStressPoints) {
                try {
                    StressYColumn.Header = $"Y [{_unitService!.GeometryConverter.DisplayUnit}]";
                    StressZColumn.Header = $"Z [{_unitService.GeometryConverter.DisplayUnit}]";
                    StressTColumn.Header = $"t [{_unitService.GeometryConverter.DisplayUnit}]";

                    StressSyColumnHeader.Text = "S_{y} [" + _unitService.SectionModulusConverter.DisplayUnit?.ToString() + "]";
                    StressSzColumnHeader.Text = "S_{z} [" + _unitService.SectionModulusConverter.DisplayUnit?.ToString() + "]";
                    // The sectorial column takes its unit from the moment-of-inertia converter,
                    // not from the section-modulus converter used for S_y and S_z.
                    StressSOmegaColumnHeader.Text = "S_{ω} [" + _unitService.MomentOfInertiaConverter.DisplayUnit?.ToString() + "]";

                    List<StressPointViewModel> stressPointsModels = new();
                    stressPoints.ForEach((StressPoint stressPoint) => {
                        stressPointsModels.Add(new StressPointViewModel(stressPoint, _unitService));
                    });
                    StressPointDataGrid.ItemsSource = stressPointsModels;
                }
                catch(NotImplementedException) {
                    HideStressPoints();
                }
                catch(Exception) {
                    throw;
                }
            }
            else {
                HideStressPoints();
            }
        }
        #endregion
        #region Event handlers
        /// <summary>
        /// Shared handler for the display checkboxes. Toggles raised before the window has loaded
        /// are skipped, because each constructor draws the initial state itself.
        /// </summary>
        private void ShowDrawing_Checked(object sender, RoutedEventArgs e) {
            if(this.IsLoaded) {
                this.SetSectionDrawing();
            }
        }

        /// <summary>
        /// Pattern cases are tested in order and the first match wins. A type that derives from a
        /// type listed earlier would therefore get the earlier case's view model. An unknown type
        /// throws NotImplementedException, and the constructors do not catch it, because their try
        /// blocks wrap only the stress-point step.
        /// </summary>
        private ISectionDetailViewModel GetSectionDetailViewModel(ISection section) {
            switch(section) {
                case ColdFormedParallelFlangeChannel model: {
                    return new ColdFormedParallelFlangeChannelDetailslViewModel(model);
                }
                case ColdFormedRectangularHollowSection model: {
                    return new ColdFormedRectangularHollowSectionDetailslViewModel(model);
                }
                case ColdFormedSquareHollowSection model: {
                    return new ColdFormedSquareHollowSectionDetailslViewModel(model);
                }
                case FlatBar model: {
                    return new FlatBarDetailslViewModel(model);
                }
                case HotRolledCircularHollowSection model: {
                    return new HotRolledCircularHollowSectionDetailslViewModel(model);
                }
                case HotRolledEqualLegAngle model: {
                    return new HotRolledEqualLegAngleDetailslViewModel(model);
                }
                case HotRolledParallelFlangeChannel model: {
                    return new HotRolledParallelFlangeChannelDetailslViewModel(model);
                }
                case HotRolledRectangularHollowSection model: {
                    return new HotRolledRectangularHollowSectionDetailslViewModel(model);
                }
                case HotRolledSquareHollowSection model: {
                    return new HotRolledSquareHollowSectionDetailslViewModel(model);
                }
                case ParallelFlangeISection model: {
                    return new ParallelFlangeISectionDetailslViewModel(model);
                }
                case RectangularHollowSection model: {
                    return new RectangularHollowSectionDetailslViewModel(model);
                }
                case RoundBar model: {
                    return new RoundBarDetailslViewModel(model);
                }
                case TaperedFlangeChannel model: {
                    return new TaperedFlangeChannelDetailslViewModel(model);
                }
                case TaperedFlangeISection model: {
                    return new TaperedFlangeISectionDetailslViewModel(model);
                }
                case WeldedChannel model: {
                    return new WeldedChannelDetailslViewModel(model);
                }
                case WeldedISection model: {
                    return new WeldedISectionDetailslViewModel(model);
                }
                case WeldedRectangularHollowSection model: {
                    return new WeldedRectangularHollowSectionDetailslViewModel(model);
                }
                case WeldedSinglySymmetricISection model: {
                    return new WeldedSinglySymmetricISectionDetailslViewModel(model);
                }
                case WeldedSquareHollowSection model: {
                    return new WeldedSquareHollowSectionDetailslViewModel(model);
                }
                case HSQSection model: {
                    return new HSQSectionDetailslViewModel(model);
                }
                case HSQHSection model: {
                    return new HSQHSectionDetailslViewModel(model);
                }
                case HotRolledAngle model: {
                    return new HotRolledAngleDetailslViewModel(model);
                }
                case ColdFormedAngle model: {
                    return new ColdFormedAngleDetailsViewModel(model);
                }
                case WeldedAngle model: {
                    return new WeldedAngleDetailslViewModel(model);
                }
                case TaperedTSection model: {
                    return new TaperedTSectionDetailslViewModel(model);
                }
                case WeldedTSection model: {
                    return new WeldedTSectionDetailslViewModel(model);
                }
                case DoubleWeldedAngle model: {
                    return new DoubleWeldedAngleDetailslViewModel(model);
                }
                case DoubleHotRolledAngle model: {
                    return new DoubleHotRolledAngleDetailslViewModel(model);
                }
                case DoubleHotRolledEqualLegAngle model: {
                    return new DoubleHotRolledEqualLegAngleDetailslViewModel(model);
                }
                case DoubleWeldedChannel model: {
                    return new DoubleWeldedChannelDetailslViewModel(model);
                }
                case DoubleHotRolledParallelFlangeChannel model: {
                    return new DoubleHotRolledParallelFlangeChannelDetailslViewModel(model);
                }
                case DoubleTaperedFlangeChannel model: {
                    return new DoubleTaperedFlangeChannelDetailslViewModel(model);
                }
                default: throw new NotImplementedException("Unknown ISection");
            }
        }
        /// <summary>
        /// Both tapered view models get their starting relative location from LocationValue. During
        /// construction that value is still 0.
        /// </summary>
        private ISectionDetailViewModel GetSectionDetailViewModel(ITaperedSection section) {
            switch(section) {
                case TaperedWeldedISection model: {
                    return new TaperedWeldedISectionDetailslViewModel(model, LocationValue.GetSIValue());
                }
                case TaperedWeldedSinglySymmetricISection model: {
                    return new TaperedWeldedSinglySymmetricISectionDetailslViewModel(model, LocationValue.GetSIValue());
                }
                default: throw new NotImplementedException("Unknown ITaperedSection");
            }
        }
        /// <summary>
        /// Collapses the checkbox as well as the grid border, so the stress-point overlay can no
        /// longer be switched on from the window.
        /// </summary>
        private void HideStressPoints() {
            StressPointsBorder.Visibility = Visibility.Collapsed;
            ShowStressPointsCheckBox.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Resets the previous highlight first, so at most one point stays highlighted. The row's
        /// StressPoint is matched against the drawing's StressPointDrawing children. If none
        /// matches, the field becomes null and nothing is highlighted.
        /// </summary>
        private void StressPointDataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e) {
            if(sender == StressPointDataGrid) {
                var data = StressPointDataGrid.CurrentItem;
                if(data is StressPointViewModel stress) {
                    _selectedStress?.Default();
                    // Searches the drawing's current children, so the match is taken from the
                    // drawing as it stands at the time of the selection.
                    _selectedStress = SectionDrawing.TheDrawing.Children.OfType<StressPointDrawing>().FirstOrDefault(x => x.StressPoint == stress.StressPoint);
                    _selectedStress?.HighLight();
                }
            } 
        }
        /// <summary>
        /// Clamps the entered value to the range 0..1 before using it. For example, 1.5 becomes 1
        /// and -0.2 becomes 0.
        /// </summary>
        private void LocationValue_PropertyChanged(object? sender, EventArgs e) {
            if(LocationValue.GetSIValue() > 1) {
                LocationValue.SetSIValue(1);
            }   
            if(LocationValue.GetSIValue() < 0) {
                LocationValue.SetSIValue(0);
            }
            // Order matters here: the location is set first, so the redraw, the property list and
            // the stress points below all read the section at the new location. The geometry list
            // is not refreshed.
            if(Model is ITaperedSectionDetailViewModel taperedModel) {
                taperedModel.RelativeLocation = LocationValue.GetSIValue();
                SetSectionDrawing(taperedModel.Section);
                PropertySectionDetailList.SetDetails(Model.GetSectionParameters(_unitService!));
                try {
                    SetStressPointsDataGrid(Model.Section.StressPoints);
                }
                catch(NotImplementedException) {
                    HideStressPoints();
                }
                catch(Exception) {
                    throw;
                }
            }
            else {
                // Reached only if Model is not a tapered view model. The handler is attached only
                // in the tapered constructor.
                throw new AccessViolationException("not allowed to change relative location if not tapered");
            }
        }
        /// <summary>
        /// The wheel scrolls the left scroller from anywhere in the window. The delta is
        /// subtracted: at offset 300, a wheel step up with delta 120 gives 180. Handled stops inner
        /// controls from scrolling on the same wheel event.
        /// </summary>
        private void Window_PreviewMouseWheel(object sender, MouseWheelEventArgs e) {
            LeftScroller.ScrollToVerticalOffset(LeftScroller.VerticalOffset - e.Delta);
            e.Handled = true;
        }
        /// <summary>
        /// A fixed label for the location value. It does not come from any unit converter.
        /// </summary>
        public string LocationUnit => "Relative location";
        #endregion

    }
}
