/*
 * Hosts a parametric section-optimisation control in a dialog. When the control asks to optimise,
 * the window raises its own OptimiseEvent with every geometrically valid candidate section and
 * callbacks, so an outside handler can run the search. Through those callbacks the handler draws
 * sections, reports progress, shows a message and sets the chosen section. One
 * CancellationTokenSource is shared by the optimise, cancel, Cancel and Select handlers, and each
 * new run cancels the previous token before making a fresh one. Select sets DialogResult to true
 * so the caller can then read Section.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MiviZo.Steel.DesktopUI.Library.EventArguments;
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.DesktopUI.Library.Windows.OptimizeSection.UC.ParametricOptimize;
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.DesktopUI.Library.Windows.OptimizeSection
{
    public partial class OptimizeSectionWindow : Window
    {
        /// <summary>
        /// Token source for the run in progress; it stays null until the first optimise request,
        /// hence the null-conditional Cancel calls.
        /// </summary>
        private CancellationTokenSource? _cancellationTokenSource;

        /// <summary>
        /// Raised once per optimise request; a subscriber does the actual search and reports back
        /// only through the callbacks in the event args.
        /// </summary>
        public event EventHandler<FindOptimiseSectionEventArgs>? OptimiseEvent;

        /// <summary>
        /// Starts as the section passed in and is replaced whenever the optimiser reports a chosen
        /// section through SetOptimalSection.
        /// </summary>
        public ISection Section { get; private set; }
        public OptimizeSectionWindow(ISection section, UnitService unitService)
        {
            Section = section;
            InitializeComponent();

            // To enable Escape key on keyboard to close the window.
            PreviewKeyDown += (s, e) =>
            {
                if (e.Key == Key.Escape)
                {
                    this.Close();
                    e.Handled = true;  // Prevents event from bubbling up
                }
            };

            ParametricOptimizeUC.SetUnitService(unitService);
            ParametricOptimizeUC.SetParametricSection(Section);

            // Both subscriptions are made after the control has its unit service and section, so a
            // request can only arrive once the control is configured.
            ParametricOptimizeUC.OptimiseEvent += ParametricOptimizeUC_OptimiseEvent;
            ParametricOptimizeUC.CancelOptimiseEvent += ParametricOptimizeUC_CancelOptimiseEvent;
        }

        /// <summary>
        /// Passed to the optimiser as a callback; it updates the control's selection and the
        /// Section that the caller reads after Select.
        /// </summary>
        private void SetOptimalSection(ISection section)
        {
            ParametricOptimizeUC.SetSelectedSection(section);
            this.Section = section;
        }

        private void ParametricOptimizeUC_OptimiseEvent(object? sender, EventArgs e)
        {
            if (ParametricOptimizeUC.UserControl == null)
            {
                throw new Exception("Missing ParametricOptimizeUC.");
            }

            // Signals any earlier run to stop before its token is replaced, so two searches do not
            // keep reporting into the same window.
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource = new CancellationTokenSource();

            // When no combinations come back, nothing is raised and the new token goes unused.
            if(ParametricOptimizeUC.UserControl.GetAllSectionCombinations(out var sections))
            {
                // Progress is measured against the filtered count: with 40 combinations of which
                // 30 are valid, the callback calls SetLoading(n, 30).
                var validSections = sections.Where(item => item.IsGeometryValid).ToList();
                OptimiseEvent?.Invoke(sender, new FindOptimiseSectionEventArgs(validSections, ParametricOptimizeUC.DrawSection, SetOptimalSection, (int count) => { SetLoading(count, validSections.Count); }, ParametricOptimizeUC.SetSolutionMessageText, _cancellationTokenSource.Token));
            }
        }

        private void ParametricOptimizeUC_CancelOptimiseEvent(object? sender, EventArgs e)
        {
            _cancellationTokenSource?.Cancel();
        }

        private void SetLoading(int sectionCalculated, int totalSections)
        {
            ParametricOptimizeUC.SetLoading(sectionCalculated, totalSections);
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            _cancellationTokenSource?.Cancel();

            Close();
        }

        private void Select_Click(object sender, RoutedEventArgs e)
        {
            _cancellationTokenSource?.Cancel();

            DialogResult = true;

            Close();
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            ((SharedOptimizeSectionsUsercontrol)ParametricOptimizeUC.UserControl).SaveSettings();
        }

        private void LoadButton_Click(object sender, RoutedEventArgs e)
        {
            ((SharedOptimizeSectionsUsercontrol)ParametricOptimizeUC.UserControl).LoadSettings();
        }

        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            ((SharedOptimizeSectionsUsercontrol)ParametricOptimizeUC.UserControl).RemoveDefaultSettings();
        }

        private void PresetButton_Click(object sender, RoutedEventArgs e)
        {
            // Removes focus from a TextBox, if one holds it, before the presets menu opens.
            KillFocus();

            if (sender is FrameworkElement element)
            {
                element.Focus();
                // Opens the element's context menu on a normal click rather than a right-click.
                element.ContextMenu.IsOpen = true;
            }
        }

        private void KillFocus()
        {
            if (Keyboard.FocusedElement is TextBox focusedTextBox)
            {
                // Clears the logical focus inside the TextBox's focus scope, then the keyboard
                // focus.
                FocusManager.SetFocusedElement(
                    FocusManager.GetFocusScope(focusedTextBox), null);
                Keyboard.ClearFocus();
            }
        }
    }
}
