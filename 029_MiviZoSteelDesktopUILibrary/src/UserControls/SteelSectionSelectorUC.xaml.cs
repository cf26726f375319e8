/*
 * Hosts a row of section-family buttons and, beside them, one category control at a time, through
 * which the user picks a steel section. The constructor pairs each category control with its
 * button and subscribes to four of each control's events; this selector re-raises them unchanged,
 * so outside code listens here rather than on each category. Broadcast methods such as result
 * headers, warnings, clearing and the tapered or double options forward to every category.
 * SetUnitService has to run before the button images appear, because it gives each canvas its unit
 * service and then draws the sample sections. The ButtonOrientation dependency property swaps the
 * grid layout between buttons on top and buttons at the side.
 */
using MiviZo.Steel.DesktopUI.Library.EventArguments;
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.DesktopUI.Library.UserControls.SectionCategory;
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Sections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MiviZo.Steel.DesktopUI.Library.UserControls
{
    /// <summary>
    /// A user control for selecting and displaying various steel sections.
    /// </summary>
    public partial class SteelSectionSelectorUC : UserControl
    {
        #region Variables

        /// <summary>
        /// Replaced by SetUnitService, which also passes the instance to every canvas and category
        /// control.
        /// </summary>
        private UnitService _unitService = new UnitService();
        private Type _selectedSectionType = null;

        #endregion Variables

        #region Properties

        #region private

        /// <summary>
        /// Pairs each category control with the button that shows it; list order decides which pair
        /// wins when several controls accept the same section type.
        /// </summary>
        private List<(SharedSectionCategoryUserControl, Button)> SectionGroups { get; set; }

        #endregion private

        #endregion Properties

        #region Events

        /// <summary>
        /// Occurs when the selected section changes.
        /// </summary>
        public event EventHandler<SectionChangedEventArgs> SectionChangedEvent;
        public event EventHandler<TaperedSectionChangedEventArgs> TaperedSectionChangedEvent;
        public event EventHandler<FindOptimiseSectionEventArgs> OpitimizeResultEvent;
        /// <summary>
        /// Occurs when the calculation of section results is completed.
        /// </summary>
        public event EventHandler<CalculateStandardSectionResultEventArgs> CalculateResultEvent;

        #endregion Events

        #region ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="SteelSectionSelectorUC"/> class.
        /// </summary>
        public SteelSectionSelectorUC()
        {
            // Runs first so the named buttons exist before they are paired with their category
            // controls below.
            InitializeComponent();
            // Initialize SectionGroups
            SectionGroups = new List<(SharedSectionCategoryUserControl, Button)>
     {
            (new I_SectionCategoryUC(), ButtonISection),
            (new I_SectionVariableCategoryUC(), ButtonISectionVariable),
            (new ChannelSectionCategoryUC(), ButtonChannel),
            (new RectangularHollowSectionCategoryUC(), ButtonRectangularHollowSection),
            (new AngleSectionCategoryUC(), ButtonEqualAngle),
            (new CircularHollowSectionCategoryUC(), ButtonCircularHollowSection),
            (new FlatBarSectionCategoryUC(), ButtonFlatBar),
            (new RoundBarSectionCategoryUC(), ButtonRoundBar),
            (new HSQSectionCategoryUC(), ButtonHSQ),
            (new TaperedTSectionCategoryUC(), ButtonTaperedTSection),
     };
            // Subscribe to events
            foreach (var group in SectionGroups)
            {
                // The selector subscribes once here and never unsubscribes, so the forwarding
                // lasts as long as the category controls do.
                group.Item1.SectionChangedEvent += _SectionChangedEvent;
                group.Item1.TaperedSectionChangedEvent += _TaperedSectionChangedEvent;
                group.Item1.OpitimizeResultEvent += _OpitimizeResultEvent;
                group.Item1.CalculateResultEvent += StandardSectionsUserControl_CalculateResultEvent;
            }
        }

        #endregion ctor

        #region public methods

        /// <summary>
        /// Sets the selected section.
        /// </summary>
        /// <param name="section">The section to select.</param>
        public void SetSelectedSection(ISection section)
        {
            SharedSectionCategoryUserControl selectedControl = null;
            Button selectedButton = null;
            // Only pairs whose button is visible are considered, so a section whose family button
            // is hidden is treated as unknown and throws.
            foreach (var item in SectionGroups.Where(item => item.Item2.Visibility == System.Windows.Visibility.Visible))
            {
                // There is no break, so if two visible controls accept the type, the later one in
                // SectionGroups is selected.
                if (item.Item1.IsUCForType(section.GetType()))
                {
                    selectedControl = item.Item1;
                    selectedButton = item.Item2;
                }
            }

            // A section type that no visible category accepts ends here with an
            // ArgumentNullException whose message carries the section name.
            if (selectedControl == null || selectedButton == null)
            {
                throw new ArgumentNullException("unknown section:" + section.Name);
            }

            // The category is shown and its button highlighted before the control is told which
            // section to select.
            SetSectionCategoryUserControl(selectedControl);
            SetButtonToSelected(selectedButton);
            selectedControl.SetSelectedSection(section);
        }

        /// <summary>
        /// Tapered overload: it matches, throws and selects in the same way as the ISection
        /// overload, but routes the section to the tapered SetSelectedSection of the chosen
        /// control.
        /// </summary>
        public void SetSelectedSection(ITaperedSection section)
        {
            SharedSectionCategoryUserControl selectedControl = null;
            Button selectedButton = null;
            foreach (var item in SectionGroups.Where(item => item.Item2.Visibility == System.Windows.Visibility.Visible))
            {
                if (item.Item1.IsUCForType(section.GetType()))
                {
                    selectedControl = item.Item1;
                    selectedButton = item.Item2;
                }
            }

            if (selectedControl == null || selectedButton == null)
            {
                throw new ArgumentNullException("unknown section:" + section.Name);
            }

            SetSectionCategoryUserControl(selectedControl);
            SetButtonToSelected(selectedButton);
            selectedControl.SetSelectedSection(section);
        }

        /// <summary>
        /// Sets the header for the standard sections result control.
        /// </summary>
        /// <param name="resultHeader">List of result headers to display.</param>
        public void SetStandardSectionsResultHeader(List<string> resultHeader)
        {
            // Every category gets the same header list, visible or not, so switching category
            // later still shows the current headers.
            foreach (var group in SectionGroups)
            {
                group.Item1.SetResultHeader(resultHeader);
            }
        }

        /// <summary>
        /// Clears results in every category, not only the displayed one.
        /// </summary>
        public void ClearSectionResults()
        {
            foreach (var group in SectionGroups)
            {
                group.Item1.ClearSectionResults();
            }
        }

        /// <summary>
        /// Sets the unit service for the control.
        /// </summary>
        /// <param name="unitService">The unit service to set.</param>
        public void SetUnitService(UnitService unitService)
        {
            _unitService = unitService;
            // Each button canvas gets the service before SetImagesOnButtons draws on it at the end
            // of this method.
            ISectionCanvas.SetUnitService(_unitService);
            ISectionCanvasVariable.SetUnitService(_unitService);
            ChannelCanvas.SetUnitService(_unitService);
            EqualAngleCanvas.SetUnitService(_unitService);
            RectangularHollowSectionCanvas.SetUnitService(_unitService);
            CircularHollowSectionCanvas.SetUnitService(_unitService);
            FlatBarCanvas.SetUnitService(_unitService);
            RoundBarCanvas.SetUnitService(_unitService);
            HSQCanvas.SetUnitService(_unitService);
            TaperedTSectionCanvas.SetUnitService(_unitService);
            // Update all sections
            foreach (var group in SectionGroups)
            {
                group.Item1.SetUnitService(_unitService);
                // The service is handed over before the defaults are set up, and this runs for
                // every category, so the method is meant to be called again whenever units change.
                group.Item1.SetUpDefaultSections();
            }
            SetImagesOnButtons();
        }

        public void SetSectionCatalog(SectionCatalog sectionCatalog)
        {
            // The catalog is stored on the shared SteelService instance first, and only then does
            // each category refresh its default sections.
            SteelService.GetInstance().SetSectionCatalogForStandardSections(sectionCatalog);
            foreach (var group in SectionGroups)
            {
                group.Item1.UpdateDefaultSections();
            }
        }

        public void MarkSelectedSectionIfValid(ISection section)
        {
            // Only the currently displayed category is asked; with nothing displayed yet the call
            // does nothing.
            if (this.UpSectionCategoryStack.Children.Count < 1)
            {
                return;
            }
            // The stack holds at most one child, because SetSectionCategoryUserControl clears it
            // before adding, so index 0 is the visible category.
            if (this.UpSectionCategoryStack.Children[0] is SharedSectionCategoryUserControl sharedSectionUC)
            {
                sharedSectionUC.MarkSelectedSectionIfValid(section);
            }
        }

        public void DisplayTaperedOptions()
        {
            foreach (var group in SectionGroups)
            {
                group.Item1.DisplayTaperedOptions();
            }
        }

        public void DisplayDoubleSectionOptions()
        {
            foreach (var group in SectionGroups)
            {
                group.Item1.DisplayDoubleSectionOptions();
            }
        }
        /// <summary>
        /// The same warning text and optional tooltip go to every category; a null tooltip is
        /// passed through as given.
        /// </summary>
        public void SetWarningText(string warningText, string warningTooltipText = null)
        {
            foreach (var group in SectionGroups)
            {
                group.Item1.SetWarningText(warningText, warningTooltipText);
            }
        }

        #endregion public methods

        #region private methods

        /// <summary>
        /// Sets the image on the buttons.
        /// </summary>
        private void SetImagesOnButtons()
        {
            // Each canvas draws a default-constructed sample of its family as the button picture;
            // the samples are drawn with whatever unit service was set last.
            ISectionCanvas.DrawSteelSection(new ParallelFlangeISection());
            ISectionCanvasVariable.DrawSteelSection(new ParallelFlangeISection());
            ChannelCanvas.DrawSteelSection(new HotRolledParallelFlangeChannel());
            EqualAngleCanvas.DrawSteelSection(new HotRolledEqualLegAngle());
            RectangularHollowSectionCanvas.DrawSteelSection(new HotRolledRectangularHollowSection());
            CircularHollowSectionCanvas.DrawSteelSection(new HotRolledCircularHollowSection());
            FlatBarCanvas.DrawSteelSection(new FlatBar());
            RoundBarCanvas.DrawSteelSection(new RoundBar());
            HSQCanvas.DrawSteelSection(new HSQSection());
            TaperedTSectionCanvas.DrawSteelSection(new TaperedTSection());
        }

        /// <summary>
        /// Unselects other buttons and updates the UI for the controls associated with the selected button.
        /// </summary>
        /// <param name="selectedButton">The button that is currently selected.</param>
        private void SetButtonToSelected(Button selectedButton)
        {
            // Every child of Sections is cast to Button, so that panel may hold only buttons; all
            // are reset to the plain look before one is highlighted.
            foreach (Button child in this.Sections.Children)
            {
                child.Background = SystemColors.ControlLightBrush;
                if (child.Content is SectionDrawingUC child_drawingUC)
                {
                    child_drawingUC.TheDrawing.Background = Brushes.White;
                }
            }

            selectedButton.Background = SystemColors.HighlightBrush;
            if (selectedButton.Content is SectionDrawingUC drawingUC)
            {
                // The selected drawing gets a light blue background (RGB 188, 221, 238) in place
                // of the white used for unselected buttons.
                drawingUC.TheDrawing.Background = new SolidColorBrush(Color.FromRgb(188, 221, 238));
            }
        }

        /// <summary>
        /// Handles the section changed event and raises the corresponding event.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The event data.</param>
        private void _SectionChangedEvent(object sender, SectionChangedEventArgs e)
        {
            // The original sender, a category control, is passed on, so subscribers see which
            // category raised it rather than this selector.
            SectionChangedEvent?.Invoke(sender, e);
        }

        private void _TaperedSectionChangedEvent(object sender, TaperedSectionChangedEventArgs e)
        {
            TaperedSectionChangedEvent?.Invoke(sender, e);
        }

        private void _OpitimizeResultEvent(object sender, FindOptimiseSectionEventArgs e)
        {
            OpitimizeResultEvent?.Invoke(sender, e);
        }

        /// <summary>
        /// Handles the Click event for the section group buttons.
        /// Sets the corresponding controls to the selected state and displays the associated section category.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The event data.</param>
        private void SectionGroupButton_Click(object sender, RoutedEventArgs e)
        {
            // Any sender that is not a Button is ignored.
            if (sender is not Button selectedButton)
            {
                return;
            }

            // Find returns a default tuple with null members when no pair matches, so testing
            // Item2 for null detects a button that is not registered.
            var selectedItem = SectionGroups.Find(item => item.Item2.Equals(selectedButton));
            if (selectedItem.Item2 is null)
            {
                throw new Exception("SectionGroups not found for: " + selectedButton.Name);
            }

            SetSectionCategoryUserControl(selectedItem.Item1);
            SetButtonToSelected(selectedButton);
        }

        /// <summary>
        /// Sets the specified SharedSectionCategoryUserControl as the content of the UpSectionCategoryStack.
        /// </summary>
        /// <param name="selectedControl">The SharedSectionCategoryUserControl to be displayed.</param>
        private void SetSectionCategoryUserControl(SharedSectionCategoryUserControl selectedControl)
        {
            // If the selected control is already displayed, do nothing.
            if (this.UpSectionCategoryStack.Children.Count == 1 && this.UpSectionCategoryStack.Children[0] == selectedControl)
            {
                // Returning here leaves the displayed control in the visual tree rather than
                // removing it and adding it back when the same button is clicked again.
                return;
            }
            // Otherwise, clear the stack and display the selected control.
            this.UpSectionCategoryStack.Children.Clear();
            this.UpSectionCategoryStack.Children.Add(selectedControl);
        }

        /// <summary>
        /// Handles the calculate result event of a section category by raising the <see cref="CalculateResultEvent"/> with the specified arguments.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The event data for the event.</param>
        private void StandardSectionsUserControl_CalculateResultEvent(object sender, CalculateStandardSectionResultEventArgs e)
        {
            // Forwarded with the category control as sender, like the other re-raised events.
            CalculateResultEvent?.Invoke(sender, e);
        }
        #endregion private methods
        #region Button Orientation
        /// <summary>
        /// Defaults to Horizontal; the change callback fires only when the value actually changes,
        /// so the horizontal layout is never applied by the callback for the default value.
        /// </summary>
        public static readonly DependencyProperty ButtonOrientationProperty =
        DependencyProperty.Register(
            "ButtonOrientation",
            typeof(Orientation),
            typeof(SteelSectionSelectorUC),
            new PropertyMetadata(Orientation.Horizontal, OnButtonOrientationChanged));

        public Orientation ButtonOrientation
        {
            get { return (Orientation)GetValue(ButtonOrientationProperty); }
            set { SetValue(ButtonOrientationProperty, value); }
        }

        /// <summary>
        /// Static WPF callback: it recovers the instance from d and delegates to
        /// UpdateButtonPanelLayout.
        /// </summary>
        private static void OnButtonOrientationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is SteelSectionSelectorUC control)
            {
                control.UpdateButtonPanelLayout();
            }
        }

        /// <summary>
        /// Rearranges the two grid areas to suit the orientation, then tells every category to
        /// orient its own buttons the same way.
        /// </summary>
        private void UpdateButtonPanelLayout()
        {
            // Update StackPanel orientation
            if (this.Sections != null)
            {
                this.Sections.Orientation = this.ButtonOrientation;
            }

            if (this.ButtonOrientation == Orientation.Vertical)
            {
                // Vertical: the button scroller fills column 0 over both rows and the category
                // fills column 1 over both rows, so they sit side by side.
                Grid.SetRow(this.ButtomScroll, 0);
                Grid.SetRowSpan(this.ButtomScroll, 2);
                Grid.SetColumn(this.ButtomScroll, 0);
                Grid.SetColumnSpan(this.ButtomScroll, 1);
                Grid.SetRow(this.UpSectionCategoryStack, 0);
                Grid.SetRowSpan(this.UpSectionCategoryStack, 2);
                Grid.SetColumn(this.UpSectionCategoryStack, 1);
                Grid.SetColumnSpan(this.UpSectionCategoryStack, 1);
                // A vertical button list can only overflow downwards, so only vertical scrolling
                // is enabled.
                this.ButtomScroll.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                this.ButtomScroll.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
                foreach (var group in SectionGroups)
                {
                    group.Item1.ChangeButtonOrientation(this.ButtonOrientation);
                }
            }
            else
            {
                // Horizontal: the buttons take row 0 across both columns and the category takes
                // row 1 across both columns, stacking them top to bottom.
                Grid.SetRow(this.ButtomScroll, 0);
                Grid.SetRowSpan(this.ButtomScroll, 1);
                Grid.SetColumn(this.ButtomScroll, 0);
                Grid.SetColumnSpan(this.ButtomScroll, 2);
                Grid.SetRow(this.UpSectionCategoryStack, 1);
                Grid.SetRowSpan(this.UpSectionCategoryStack, 1);
                Grid.SetColumn(this.UpSectionCategoryStack, 0);
                Grid.SetColumnSpan(this.UpSectionCategoryStack, 2);
                // The horizontal button row scrolls sideways; vertical scrolling is turned off.
                this.ButtomScroll.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
                this.ButtomScroll.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
                foreach (var group in SectionGroups)
                {
                    group.Item1.ChangeButtonOrientation(this.ButtonOrientation);
                }
            }
        }
        #endregion
    }
}
