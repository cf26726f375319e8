/*
 * Shows a section's longitudinal bars in a detail list beside a drawing of the section, and
 * highlights whichever bars are selected in the list. The constructor fills the list, subscribes
 * to its selection event and applies the edit mode. The drawing is first rendered on Loaded and
 * redrawn after every selection change from the shared highlight list. When editing is allowed, OK
 * sets DialogResult to true, and the edited bars can then be read through
 * GetUpdatedLongitudinalReinforcement.
 */
using BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels;
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.DesktopUI.Library.Windows.ViewModel;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Reinforcement;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BelveZa.Concrete.DesktopUI.Library.Windows
{
    /// <summary>
    /// Interaction logic for LongitudinalReinforcementDetailsWindow.xaml
    /// </summary>
    public partial class LongitudinalReinforcementDetailsWindow : Window
    {
        readonly DrawingServices concreteSectionDrawingService = new DrawingServices();
        private IConcreteViewModel _concreteSectionForDrawing;
        /// <summary>
        /// Bars to highlight, rebuilt on every selection change and passed to the drawing service
        /// by SetSectionDrawing.
        /// </summary>
        private List<LongitudinalReinforcement> _longitudinalToHighLigt = new List<LongitudinalReinforcement>();
        private bool _allowEdit;

        public LongitudinalReinforcementDetailsWindow(IConcreteViewModel concreteViewModelForDrawing, IConcreteSection section, bool allowEdit)
        {
            InitializeComponent();

            // Escape closes without setting DialogResult, the same outcome as Cancel; marking it
            // handled stops the key from reaching later key handlers.
            this.PreviewKeyDown += (s, e) =>
           {
               if (e.Key == Key.Escape)
               {
                   this.Close();
                   e.Handled = true;
               }
           };
            _concreteSectionForDrawing = concreteViewModelForDrawing;
            this.Loaded += LongitudinalReinforcementDetailsWindow_Loaded;

            DetailList.SetDetails(new LongitudinalReinforcementDetailsViewModel(section.LongitudinalReinforcements).GetSectionGeometri());
            DetailList.SelectedReinforcementChanged += ListDetails_SelectionChanged;
            _allowEdit = allowEdit;

            SetUpAllowEdit();
        }

        public IEnumerable<LongitudinalReinforcement> GetUpdatedLongitudinalReinforcement()
        {
            return DetailList.GetUpdatedLongitudinal();
        }

        private void SetSectionDrawing()
        {
            // With no view model the drawing step is skipped and the drawing area is left as it
            // is.
            if (_concreteSectionForDrawing != null)
            {
                concreteSectionDrawingService.GetDrawingWithHighLight(SectionDrawing, _concreteSectionForDrawing, _longitudinalToHighLigt, true, false, false);
            }
        }

        private void SetUpAllowEdit()
        {
            if (_allowEdit)
            {
                ButtonDockPanel.Visibility = Visibility.Visible;
                // Edit mode only toggles the compression column's read-only flag and the OK/Cancel
                // panel; when it is off, Escape or the title bar are the ways to close.
                DetailList.CompressionColumn.IsReadOnly = false;

            }
            else
            {
                ButtonDockPanel.Visibility = Visibility.Collapsed;
                DetailList.CompressionColumn.IsReadOnly = true;
            }
        }

        #region Events


        private void Window_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Wheel input anywhere in the window scrolls the left pane; Delta is positive when
            // rolling up, so a Delta of 120 lowers the offset by 120 and the view moves up.
            LeftScroller.ScrollToVerticalOffset(LeftScroller.VerticalOffset - e.Delta);
            e.Handled = true;
        }

        private void LongitudinalReinforcementDetailsWindow_Loaded(object sender, RoutedEventArgs e)
        {
            SetSectionDrawing();
        }

        private void ListDetails_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only e.AddedItems are collected after clearing, so items that stay selected from an
            // earlier change are not re-added, and items of other types are ignored.
            _longitudinalToHighLigt.Clear();
            foreach (var analysisItem in e.AddedItems.OfType<LongitudinalReinforcementDetailListItemViewModel>())
            {
                _longitudinalToHighLigt.Add(analysisItem.LongitudinalReinforcement);

            }
            SetSectionDrawing();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // A true DialogResult marks acceptance; Cancel and Escape close without setting it.
            this.DialogResult = true;
            this.Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }


        #endregion
    }
}
