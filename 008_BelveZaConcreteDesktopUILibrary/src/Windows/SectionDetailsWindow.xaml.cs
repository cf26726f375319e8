/*
 * Shows one concrete section in a WPF window: its geometry list, its longitudinal reinforcement
 * list, a drawing of the section, and, when stiffness data is supplied, stiffness graphs along an
 * x-axis for a chosen load combination. The constructor builds a detail view model that matches
 * the section type, fills the lists and draws the section. On Loaded, the window raises
 * SectionDetailsChangedEvent and passes SetDrawStiffness as a callback, so a subscriber can supply
 * the stiffness draw models. It then calls UpdateSectionParameters, which moves Location to a
 * coordinate of the selected model, fills the property list at that coordinate and redraws the
 * graphs. Later edits to Location, from the text box or from mouse movement over a graph, run the
 * same path again through Location's PropertiesChangedEvent.
 */
using BelveZa.Concrete.DesktopUI.Library.Drawings.Drawers;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Models;
using BelveZa.Concrete.DesktopUI.Library.EventArguments;
using BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels;
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.DesktopUI.Library.Windows.LongitudinalReinforcementDetails;
using BelveZa.Concrete.DesktopUI.Library.Windows.SectionDetails;
using BelveZa.Concrete.DesktopUI.Library.Windows.ViewModel;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Reinforcement;
using ZenraTor.WPF.Library.UserControls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace BelveZa.Concrete.DesktopUI.Library.Windows
{
    /// <summary>
    /// Interaction logic for SectionDetailsWindow.xaml
    /// </summary>
    public partial class SectionDetailsWindow : Window
    {
        //Verbose details of the section (IConcreteSection) is passed via the ISectionDetailViewModel.
        //this variable only contains the drawing of the section (token for a rectangular section)
        private IConcreteViewModel _concreteSectionForDrawing;
        
        /// <summary>
        /// Read only by SetUpAllowEdit during construction, where it decides whether the
        /// compression column of the reinforcement list can be edited.
        /// </summary>
        private bool _allowEdit;

        private IReadOnlyList<StiffnessDrawModel> _stiffnessDrawModels; //The entire list pased by the event, needed if the user changes the selected combination
        private StiffnessDrawModel _lastDrawModel;                      //The single StiffnessDrawModel that the form is currently displaying, needed to support mouse over
        /// <summary>
        /// One drawing service instance serves every redraw of the section drawing.
        /// </summary>
        private DrawingServices concreteSectionDrawingService = new DrawingServices();
        /// <summary>
        /// Holds the bars selected in DetailList. ListDetails_SelectionChanged clears and refills
        /// it, and SetSectionDrawing passes it to the service as the bars to highlight.
        /// </summary>
        private List<LongitudinalReinforcement> _longitudinalToHighLigt = new List<LongitudinalReinforcement>();


        /// <summary>
        /// Raised once, from Loaded. If nothing subscribes, or the subscriber never calls the
        /// callback, _stiffnessDrawModels stays null and UpdateSectionParameters hides the
        /// stiffness controls.
        /// </summary>
        public event EventHandler<UpdateSectionDetailsEventArgs> SectionDetailsChangedEvent;


        public SectionDetailsWindow(IConcreteViewModel concreteViewModelForDrawing, IConcreteSection section, bool allowEdit)
        {
            Location = UnitService.XAxesConverter.CreateValueWithUnit(1);
            // Subscribing here means any later change to Location triggers a recompute, including
            // changes written by the text box binding. SetXLocationAsSIValue detaches this handler
            // temporarily.
            Location.PropertiesChangedEvent += Value_PropertiesChangedEvent;

            // Throws NotImplementedException for any section that is not rectangular, circular or
            // T-shaped, so the window cannot be built for other types.
            ViewModel = GetSectionDetailViewModel(section);

            this.InitializeComponent();

            // Escape closes the window. Marking the key as handled keeps it from travelling on to
            // the focused control.
            this.PreviewKeyDown += (s, e) =>
            {
                if (e.Key == Key.Escape)
                {
                    Close();
                    e.Handled = true;
                }
            };

            _concreteSectionForDrawing = concreteViewModelForDrawing;
            _allowEdit = allowEdit;

            GeometriSectionDetailList.SetDetails(ViewModel.GetSectionGeometri());
            DetailList.SetDetails(new LongitudinalReinforcementDetailsViewModel(section.LongitudinalReinforcements).GetSectionGeometri()); // Done here because the mouse hover function is attached to the drawing. As is, the entire drawing needs to be rebuilt anyway, so it could have been done in the Loaded event.
            DetailList.SelectedReinforcementChanged += ListDetails_SelectionChanged;
            SetUpAllowEdit();
            SetSectionDrawing();
        }

        public ISectionDetailViewModel ViewModel { get; }

        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> Location { get; }

        public string LenghtUnit => UnitService.XAxesConverter.DisplayUnit;

        /// <summary>
        /// Falls back to an empty list before any models arrive, so the combo box binding never
        /// receives null.
        /// </summary>
        public IEnumerable<string> LoadCombinationOptions => _stiffnessDrawModels?.Select(x => x.LoadCombination) ?? new List<string>();
        public string SelectedLoadCombination { get; set; }


        /// <summary>
        /// Callback given to event subscribers. It stores the models, selects the first combination
        /// and refreshes the combo box items, but does not redraw. The redraw comes from the
        /// UpdateSectionParameters call that Loaded makes right after raising the event, or from a
        /// later combination or location change.
        /// </summary>
        private void SetDrawStiffness(IReadOnlyList<StiffnessDrawModel> drawModels)
        {
            _stiffnessDrawModels = drawModels;
            if (_stiffnessDrawModels.Any())
            {
                SelectedLoadCombination = LoadCombinationOptions.First();
            }
            // LoadCombinationOptions is a computed property, so the binding has to be pushed by
            // hand to show the new items.
            LoadCombinationOptionsComboBox.GetBindingExpression(ItemsControl.ItemsSourceProperty).UpdateTarget();

        }
        /// <summary>
        /// Records the model in _lastDrawModel for the mouse-move handler. Each visible axis gets a
        /// fresh drawer over the model's min and max coordinate, so both graphs share one x range.
        /// All four curves on an axis are scaled by that axis's single maximum, which keeps them
        /// comparable: red is uncracked, green cracked, blue effective, violet nominal.
        /// </summary>
        private void DrawStiffness(StiffnessDrawModel drawModel)
        {
            // Both canvases are cleared first, so an axis the new model hides does not keep the
            // previous model's curves.
            YStiffnessDrawing.Children.Clear();
            ZStiffnessDrawing.Children.Clear();
            _lastDrawModel = drawModel;

            if (drawModel.ShowYAxis())
            {
                YStiffnessDrawing.Visibility = Visibility.Visible;
                double maxY = drawModel.GetMaxYStiffness();
                SectionStiffnessDrawer StiffnessYDrawer = new SectionStiffnessDrawer(YStiffnessDrawing, drawModel.GetMinCoordinate(), drawModel.GetMaxCoordinate());
                StiffnessYDrawer.DrawGraph("EI_{y}");
                StiffnessYDrawer.DrawStiffness(drawModel.StiffnessYAxisUncracked, maxY, Brushes.Red);
                StiffnessYDrawer.DrawStiffness(drawModel.StiffnessYAxisCracked, maxY, Brushes.Green);
                StiffnessYDrawer.DrawStiffness(drawModel.StiffnessYAxisEff, maxY, Brushes.Blue);
                StiffnessYDrawer.DrawStiffness(drawModel.StiffnessYAxisNominal, maxY, Brushes.DarkViolet);
            }
            else
            {
                YStiffnessDrawing.Visibility = Visibility.Collapsed;
            }

            if (drawModel.ShowZAxis())
            {
                ZStiffnessDrawing.Visibility = Visibility.Visible;
                double maxZ = drawModel.GetMaxZStiffness();
                SectionStiffnessDrawer StiffnessZDrawer = new SectionStiffnessDrawer(ZStiffnessDrawing, drawModel.GetMinCoordinate(), drawModel.GetMaxCoordinate());
                StiffnessZDrawer.DrawGraph("EI_{z}");
                StiffnessZDrawer.DrawStiffness(drawModel.StiffnessZAxisUncracked, maxZ, Brushes.Red);
                StiffnessZDrawer.DrawStiffness(drawModel.StiffnessZAxisCracked, maxZ, Brushes.Green);
                StiffnessZDrawer.DrawStiffness(drawModel.StiffnessZAxisEff, maxZ, Brushes.Blue);
                StiffnessZDrawer.DrawStiffness(drawModel.StiffnessZAxisNominal, maxZ, Brushes.DarkViolet);
            }
            else
            {
                ZStiffnessDrawing.Visibility = Visibility.Collapsed;
            }

            // Legend entries are shown only for the curve kinds the model reports, matching the
            // colours drawn above.
            if (drawModel.ShowUncracked())
                UncrackedTextBlockWithSubscript.Visibility = Visibility.Visible;
            else
                UncrackedTextBlockWithSubscript.Visibility = Visibility.Collapsed;

            if (drawModel.ShowEffective())
                EffectiveTextBlockWithSubscript.Visibility = Visibility.Visible;
            else
                EffectiveTextBlockWithSubscript.Visibility = Visibility.Collapsed;

            if (drawModel.ShowCracked())
                CrackedTextBlockWithSubscript.Visibility = Visibility.Visible;
            else
                CrackedTextBlockWithSubscript.Visibility = Visibility.Collapsed;

            if (drawModel.ShowNominal())
                NominalTextBlockWithSubscript.Visibility = Visibility.Visible;
            else
                NominalTextBlockWithSubscript.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Order matters. Location is first moved to the coordinate that GetClosesCoordinate
        /// returns, then the parameters are read at that new SI value. GetStiffnessAtCoordinate
        /// matches coordinates exactly, so this lookup only finds values at a coordinate stored in
        /// the model.
        /// </summary>
        private void UpdateSectionParameters(ISectionDetailViewModel viewModel, StiffnessDrawModel model)
        {
            SetXLocationAsSIValue(model.GetClosesCoordinate(Location.GetSIValue()));
            PropertySectionDetailList.SetDetails(viewModel.GetBaseSectionParameters().Concat(GetSectionParameters(model, Location.GetSIValue())));
        }
        /// <summary>
        /// Builds the extra property rows for one coordinate. A row is added only when its list is
        /// non-null and non-empty. If a list has no entry at exactly this coordinate, the row still
        /// appears, with an empty value string.
        /// </summary>
        private IEnumerable<SectionDetailListItemViewModel> GetSectionParameters(StiffnessDrawModel model, double coordinate)
        {
            List<SectionDetailListItemViewModel> list = new List<SectionDetailListItemViewModel>();

            // Cracking moment is formatted with the bending-moment converter, and every stiffness
            // row uses the stiffness converter.
            if (model.CrackingMoment is not null && model.CrackingMoment.Any())
                list.Add(new SectionDetailListItemViewModel("Cracking moment", "M_{cr}", GetBendingString(GetStiffnessAtCoordinate(model.CrackingMoment, coordinate))));

            if (model.StiffnessYAxisUncracked is not null && model.StiffnessYAxisUncracked.Any())
                list.Add(new SectionDetailListItemViewModel("Uncracked stiffness about y-axis", "EI_{y}", GetStiffnessString(GetStiffnessAtCoordinate(model.StiffnessYAxisUncracked, coordinate))));
            if (model.StiffnessYAxisCracked is not null && model.StiffnessYAxisCracked.Any())
                list.Add(new SectionDetailListItemViewModel("Cracked stiffness about y-axis", "EI_{cr,y}", GetStiffnessString(GetStiffnessAtCoordinate(model.StiffnessYAxisCracked, coordinate))));
            if (model.StiffnessYAxisEff is not null && model.StiffnessYAxisEff.Any())
                list.Add(new SectionDetailListItemViewModel("Effective stiffness about y-axis", "EI_{eff,y}", GetStiffnessString(GetStiffnessAtCoordinate(model.StiffnessYAxisEff, coordinate))));
            if (model.StiffnessYAxisNominal is not null && model.StiffnessYAxisNominal.Any())
                list.Add(new SectionDetailListItemViewModel("Nominal stiffness about y-axis", "EI_{nom,y}", GetStiffnessString(GetStiffnessAtCoordinate(model.StiffnessYAxisNominal, coordinate))));

            if (model.StiffnessZAxisUncracked is not null && model.StiffnessZAxisUncracked.Any())
                list.Add(new SectionDetailListItemViewModel("Uncracked stiffness about z-axis", "EI_{z}", GetStiffnessString(GetStiffnessAtCoordinate(model.StiffnessZAxisUncracked, coordinate))));
            if (model.StiffnessZAxisCracked is not null && model.StiffnessZAxisCracked.Any())
                list.Add(new SectionDetailListItemViewModel("Cracked stiffness about z-axis", "EI_{cr,z}", GetStiffnessString(GetStiffnessAtCoordinate(model.StiffnessZAxisCracked, coordinate))));
            if (model.StiffnessZAxisEff is not null && model.StiffnessZAxisEff.Any())
                list.Add(new SectionDetailListItemViewModel("Effective stiffness about z-axis", "EI_{eff,z}", GetStiffnessString(GetStiffnessAtCoordinate(model.StiffnessZAxisEff, coordinate))));
            if (model.StiffnessZAxisNominal is not null && model.StiffnessZAxisNominal.Any())
                list.Add(new SectionDetailListItemViewModel("Nominal stiffness about z-axis", "EI_{nom,z}", GetStiffnessString(GetStiffnessAtCoordinate(model.StiffnessZAxisNominal, coordinate))));
            return list;
        }
        /// <summary>
        /// Null stands for "no value at this coordinate" and becomes an empty cell instead of a
        /// number.
        /// </summary>
        private string GetStiffnessString(double? stiffnes)
        {
            if (stiffnes is null) return "";
            return UnitService.StiffnessConverter.GetDisplayString(stiffnes.Value, true, null, true);
        }
        private string GetBendingString(double? bending)
        {
            if (bending is null) return "";
            return UnitService.BendingMomentConverter.GetDisplayString(bending.Value, true, null, true);
        }
        /// <summary>
        /// Uses exact double equality. For example, entries at 0.0 and 0.5 with coordinate 0.5
        /// return the second stiffness, while 0.49 returns null. This is why callers pass a
        /// coordinate taken from the model.
        /// </summary>
        private double? GetStiffnessAtCoordinate(IEnumerable<StiffnessCoordinateDrawModel> list, double coordinate)
        {
            StiffnessCoordinateDrawModel foundCoordinate = list.FirstOrDefault(item => item.Coordinate == coordinate);
            return foundCoordinate?.Stiffness;
        }

        /// <summary>
        /// Detaching the handler keeps Value_PropertiesChangedEvent from calling back into
        /// UpdateSectionParameters, which would call this method again. UpdateTarget then pushes
        /// the new value into the text box.
        /// </summary>
        private void SetXLocationAsSIValue(double newXLocationSI)
        {
            Location.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
            Location.SetSIValue(newXLocationSI);
            LocationTextBoxWithUnit.GetBindingExpression(TextBoxWithUnit.ValueTextProperty).UpdateTarget();
            Location.PropertiesChangedEvent += Value_PropertiesChangedEvent;
        }

        /// <summary>
        /// Does nothing when no drawing view model was supplied. The highlight list is passed on
        /// each call, so the current selection survives every redraw.
        /// </summary>
        private void SetSectionDrawing()
        {
            if (_concreteSectionForDrawing != null)
            {
                concreteSectionDrawingService.GetDrawingWithHighLight(SectionDrawing, _concreteSectionForDrawing, _longitudinalToHighLigt, true, false, false);
            }
        }

        private void SetUpAllowEdit()
        {
            if (_allowEdit) //setUp for edit cell
            {
                DetailList.CompressionColumn.IsReadOnly = false;
            }
            else //Setup for prevent user to edit
            {
                DetailList.CompressionColumn.IsReadOnly = true;
            }
        }

        /// <summary>
        /// The IsLoaded guard skips handler calls made while the window is still being built;
        /// Loaded performs the first update itself.
        /// </summary>
        private void ShowDrawing_Checked(object sender, RoutedEventArgs e)
        {
            if (IsLoaded) //do it to prevent multiple update at windows loadings.
            {
                UpdateSectionParameters();
            }
        }

        /// <summary>
        /// Only AddedItems are read, and the list is cleared first. The highlight therefore
        /// reflects only the items added by this selection change.
        /// </summary>
        private void ListDetails_SelectionChanged(object? sender, SelectionChangedEventArgs e)
        {
            _longitudinalToHighLigt.Clear();
            foreach (LongitudinalReinforcementDetailListItemViewModel viewModel in e.AddedItems.OfType<LongitudinalReinforcementDetailListItemViewModel>())
            {
                _longitudinalToHighLigt.Add(viewModel.LongitudinalReinforcement);
            }

            SetSectionDrawing();
        }


        private void DetailsWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The event is raised before UpdateSectionParameters so that any models a subscriber
            // hands back synchronously are already stored when the combination is looked up.
            SectionDetailsChangedEvent?.Invoke(this, new UpdateSectionDetailsEventArgs(SetDrawStiffness));
            UpdateSectionParameters(); SetSectionDrawing();
        }
        /// <summary>
        /// A location change refreshes the property list and graphs, then rereads the geometry list
        /// and redraws the section.
        /// </summary>
        private void Value_PropertiesChangedEvent(object sender, EventArgs e)
        {
            this.UpdateSectionParameters();
            this.UpdateSection();
        }
        /// <summary>
        /// Looks up the model by combination name; if two share a name, the first one wins. Without
        /// a match, or before any models exist, the location box, combo box and graphs are hidden
        /// and only the base section parameters are listed.
        /// </summary>
        private void UpdateSectionParameters()
        {
            StiffnessDrawModel model = _stiffnessDrawModels?.FirstOrDefault(x => x.LoadCombination == SelectedLoadCombination);
            if (model is not null)
            {
                LocationDockPanel.Visibility = Visibility.Visible;
                LoadCombinationOptionsComboBox.Visibility = Visibility.Visible;
                StiffnessDrawingArea.Visibility = Visibility.Visible;
                UpdateSectionParameters(ViewModel, model);
                DrawStiffness(model);
                // With a single combination there is nothing to choose, so the combo box stays
                // hidden but keeps its layout space.
                if (_stiffnessDrawModels.Count() == 1)
                {
                    LoadCombinationOptionsComboBox.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                LocationDockPanel.Visibility = Visibility.Hidden;
                LoadCombinationOptionsComboBox.Visibility = Visibility.Hidden;
                StiffnessDrawingArea.Visibility = Visibility.Hidden;
                PropertySectionDetailList.SetDetails(ViewModel.GetBaseSectionParameters());
            }
        }
        private void UpdateSection()
        {
            GeometriSectionDetailList.SetDetails(ViewModel.GetSectionGeometri());
            SetSectionDrawing();
        }
        private ISectionDetailViewModel GetSectionDetailViewModel(IConcreteSection section)
        {
            // Each supported section type maps to its own detail view model, and that model
            // supplies the geometry and base parameter lists.
            return section switch
            {
                RectangularConcreteSection rectangularSection => new RectangularDetailViewModel(rectangularSection),
                CircularConcreteSection circularSection => new CircularDetailViewModel(circularSection),
                TShapeConcreteSection tShapeSection => new TShapeDetailViewModel(tShapeSection),
                _ => throw new NotImplementedException("Unknown ISection"),
            };
        }

        /// <summary>
        /// The wheel scrolls the left panel wherever the pointer is. Delta is positive when the
        /// wheel moves up, so subtracting it scrolls upward. Handling the event stops inner
        /// controls from scrolling as well.
        /// </summary>
        private void Window_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            LeftScroller.ScrollToVerticalOffset(LeftScroller.VerticalOffset - e.Delta);
            e.Handled = true;
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateSectionParameters();
        }

        /// <summary>
        /// Follows the pointer only after a graph has been drawn. The vertical band excludes the
        /// drawer's margins, while the horizontal band widens them by 0.02 of the width on each
        /// side. For example, with a width of 500 and a margin of 0.1, x between 40 and 460 is
        /// accepted.
        /// </summary>
        private void StiffnessDrawing_MouseMove(object sender, MouseEventArgs e)
        { 
            if (_lastDrawModel == null) return;
            if(sender is Canvas canvas)
            {
                System.Windows.Point point = e.GetPosition(canvas);
                if (canvas.ActualHeight * SectionStiffnessDrawer._margin <= point.Y && canvas.ActualHeight * (1 - SectionStiffnessDrawer._margin) >= point.Y)
                {
                    if (canvas.ActualWidth * (SectionStiffnessDrawer._margin - 0.02) <= point.X && canvas.ActualWidth * (1 - SectionStiffnessDrawer._margin + 0.02) >= point.X)
                    {
                        // A fresh drawer with the same coordinate range as the drawn graphs
                        // converts the pixel position into an x coordinate on that scale.
                        SectionStiffnessDrawer stiffnessYDrawer = new SectionStiffnessDrawer(canvas, _lastDrawModel.GetMinCoordinate(), _lastDrawModel.GetMaxCoordinate());
                        double xCoordinateValue = stiffnessYDrawer.CanvasPointToXCoordinate(point);
                        Location.Value = UnitService.XAxesConverter.GetDisplayString(xCoordinateValue, false, null, true);
                        LocationTextBoxWithUnit.GetBindingExpression(TextBoxWithUnit.ValueTextProperty).UpdateTarget();
                    }
                }
            }
        }
    }
}
