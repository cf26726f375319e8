/*
 * Hosts the editing panel for one section, drawn on a canvas, with the matching input control
 * placed in ParametricISectionStack. SetUnitService must run before SetParametricSection, which
 * throws without it. SetParametricSection then picks the input control from the section's runtime
 * type and wires its InputChangedEvent to the option count display. The Optimise and Cancel
 * buttons raise OptimiseEvent and CancelOptimiseEvent for the owner. The owner reports progress
 * back through SetLoading, DrawSection and SetSolutionMessageText, and SetLoadingDone returns the
 * buttons and panels to the idle state.
 */
using MiviZo.Steel.DesktopUI.Library.UserControls;
using MiviZo.Steel.Library.Models.Sections;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using MiviZo.Steel.DesktopUI.Library.EventArguments;
using GarveZa.Library.Units;
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.DesktopUI.Library.Windows.OptimizeSection.UC.ParametricOptimize;

namespace MiviZo.Steel.DesktopUI.Library.Windows.OptimizeSection.UC
{
    public partial class ParametricOptimizeUC
    {
        private UnitService _unitService;
        public ParametricOptimizeUC()
        {
            InitializeComponent();
            // BeamSectionCanvas is assigned during InitializeComponent, so these settings must
            // come after it.
            BeamSectionCanvas.ShowAxis = true;
            BeamSectionCanvas.ShowShearCenter = true;
            BeamSectionCanvas.ShowMeasurements = true;
        }
        public event EventHandler<EventArgs> OptimiseEvent;
        public event EventHandler<EventArgs> CancelOptimiseEvent;
        /// <summary>
        /// Always the chosen section. DrawSection leaves it unchanged, so a cancel can redraw it
        /// after intermediate drawings.
        /// </summary>
        private ISection Section;
        

        /// <summary>
        /// This property's name hides System.Windows.Controls.UserControl inside this class, which
        /// is why SetUserControl casts with the full type name.
        /// </summary>
        internal ParametricOptimize.IOptimizeSections UserControl { get; set; }

        public void SetParametricSection(ISection section)
        {
            if(_unitService == null)
            {
                throw new Exception("UnitService must be set");
            }
            Section = section;
            // Also calls SetLoadingDone, so choosing a section resets the progress bar and the
            // buttons to idle.
            SetSelectedSection(Section);

            WindowTitle.Text = section.Name;

            // Arms are tested top to bottom and the first matching type pattern wins, so a derived
            // type placed after its base would never be reached. A type with no arm throws
            // NotImplementedException before anything is shown.
            IOptimizeSections control = section switch
            {
                ParallelFlangeISection => new ParallelFlangeISectionOptimizeUC(_unitService),
                WeldedISection weldedISection => new WeldedISectionOptimizeUC(_unitService),
                WeldedSinglySymmetricISection weldedSISection => new WeldedSinglySymmetricISectionOptimizeUC(_unitService),
                TaperedFlangeISection taperedFlangeISection => new TaperedFlangeISectionOptimizeUC(_unitService),
                HotRolledParallelFlangeChannel hotRolledParallelFlangeChannel => new HotRolledParallelFlangeChannelOptimizeUC(_unitService),
                ColdFormedParallelFlangeChannel coldFormedParallelFlangeChannel => new ColdFormedParallelFlangeChannelOptimizeUC(_unitService),
                WeldedChannel weldedChannel => new WeldedChannelOptimizeUC(_unitService),
                TaperedFlangeChannel taperedFlangeChannel => new TaperedFlangeChannelOptimizeUC(_unitService),
                HotRolledEqualLegAngle hotRolledEqualLegAngle => new HotRolledEqualLegAngleOptimizeUC(_unitService),
                HotRolledRectangularHollowSection hotRolledRectangularHollowSection => new HotRolledRectangularHollowSectionOptimizeUC(_unitService),
                ColdFormedRectangularHollowSection coldFormedRectangularHollowSection => new ColdFormedRectangularHollowSectionOptimizeUC(_unitService),
                WeldedRectangularHollowSection weldedRectangularHollowSection => new WeldedRectangularHollowSectionOptimizeUC(_unitService),
                HotRolledSquareHollowSection hotRolledSquareHollowSection => new HotRolledSquareHollowSectionOptimizeUC(_unitService),
                ColdFormedSquareHollowSection coldFormedSquareHollowSection => new ColdFormedSquareHollowSectionOptimizeUC(_unitService),
                WeldedSquareHollowSection weldedSquareHollowSection => new WeldedSquareHollowSectionOptimizeUC(_unitService),
                HotRolledCircularHollowSection hotRolledCircularHollowSection => new HotRolledCircularHollowSectionOptimizeUC(_unitService),
                FlatBar flatBar => new FlatBarOptimizeUC(_unitService),
                RoundBar roundBar => new RoundBarOptimizeUC(_unitService),
                HSQSection hsqSection => new HSQSectionOptimizeUC(_unitService),
                HSQHSection hsqHSection => new HSQHSectionOptimizeUC(_unitService),
                HotRolledAngle hotRolledAngle => new HotRolledAngleOptimizeUC(_unitService),
                ColdFormedAngle coldFormedAngle => new ColdFormedAngleOptimizeUC(_unitService),
                WeldedAngle weldedAngle => new WeldedAngleOptimizeUC(_unitService),
                TaperedTSection taperedTSection => new TaperedTSectionOptimizeUC(_unitService),
                WeldedTSection weldedTSection => new WeldedTSectionOptimizeUC(_unitService),
                _ => throw new NotImplementedException($"not implemented section of type {section.GetType()}"),
            };


            UserControl = control;
            SetUserControl();
        }
        public void DrawSection(ISection section)
        {
            WindowTitle.Text = section.Name;
            BeamSectionCanvas.DrawSteelSection(section);
        }

        public void SetSelectedSection(ISection section)
        {
            Section = section;
            SetLoadingDone();
        }
        public void SetSolutionMessageText(string text, Brush color)
        {
            SolutionMessage.Text = text;
            SolutionMessage.Foreground = color;
        }

        internal void SetUnitService(UnitService unitService)
        {
            _unitService = unitService;
            BeamSectionCanvas.SetUnitService(_unitService);
        }

        /// <summary>
        /// Example: SetLoading(25, 200) sets Maximum to 200 and Value to 25 and shows "25 / 200";
        /// the solution message stays hidden until SetLoadingDone.
        /// </summary>
        internal void SetLoading(int sectionCalculated, int totalSections)
        {
            SolutionMessage.Visibility = Visibility.Collapsed;
            SectionProgressBarGrid.Visibility = Visibility.Visible;

            SectionProgressBar.Maximum = totalSections;
            SectionProgressBar.Value = sectionCalculated;
            SectionProgressBarText.Text = $"{sectionCalculated} / {totalSections}";
        }
        internal void SetLoadingDone()
        {
            SectionProgressBarGrid.Visibility = Visibility.Collapsed;
            SolutionMessage.Visibility = Visibility.Visible;

            OptimiseButton.Visibility = Visibility.Visible;
            CancelButton.Visibility = Visibility.Collapsed;
        }

        private void SetUserControl()
        {
            if (UserControl == null)
            {
                throw new Exception("UserControl must be set");
            }
            // Removing before adding keeps one subscription if the same control is set again.
            UserControl.InputChangedEvent -= UserControl_InputChangedEvent;
            // Clearing first leaves only the current section's input control in the stack.
            ParametricISectionStack.Children.Clear();
            ParametricISectionStack.Children.Add(UserControl as System.Windows.Controls.UserControl);
            BeamSectionCanvas.DrawSteelSection(Section);

             UserControl.InputChangedEvent += UserControl_InputChangedEvent;
        }

        private void UserControl_InputChangedEvent(object sender, CountEventArgs e)
        {
            // "n0" formats with group separators and no decimals; in an English culture, 12345
            // shows as "12,345". The old solution message is hidden because it no longer matches
            // the inputs.
            SectionCountTextBlock.Text = "Total options: " + e.Count.ToString("n0");
            SolutionMessage.Visibility = Visibility.Collapsed;
        }

        private void OptimiseButton_Click(object sender, RoutedEventArgs e)
        {
            // Optimise is hidden before the event runs, so it cannot be clicked again while
            // handlers execute. Cancel appears only after the handlers return.
            OptimiseButton.Visibility = Visibility.Collapsed;
            OptimiseEvent?.Invoke(this, EventArgs.Empty);
            CancelButton.Visibility = Visibility.Visible;
        }
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            CancelOptimiseEvent?.Invoke(this, EventArgs.Empty);
            SetLoadingDone();
            // Redraws the stored Section, replacing whatever DrawSection showed during the
            // optimisation, and restores its name in the title.
            DrawSection(Section);
        }
    }
}
