/*
 * Shows a summary of the steel column's section and grade, and opens the column design window. The
 * static helper below is also called by the concrete table's button. The helper hands the window a
 * clone of the state service's model, and puts the window's model into the state service when it
 * is accepted.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DaldaVo.DesktopUI.Services;
using DaldaVo.Library.Models.ColumnProperties;

namespace DaldaVo.DesktopUI.Windows.MainWindow.UserControls.BeamProperties
{
    /// <summary>
    /// Shows the steel column's section and grade; the column design window, opened with the
    /// button, edits them.
    /// </summary>
    public class SteelBeamPropertiesInputTable : UserControl
    {
        private readonly StateService _stateService = StateService.GetInstance();
        private readonly TextBlock _summary = new() { Margin = new Thickness(5), TextWrapping = TextWrapping.Wrap };

        public SteelBeamPropertiesInputTable()
        {
            Button advancedButton = new() { Content = "Column design...", Margin = new Thickness(5), HorizontalAlignment = HorizontalAlignment.Left };
            advancedButton.Click += AdvancedButton_Click;
            StackPanel panel = new();
            panel.Children.Add(_summary);
            panel.Children.Add(advancedButton);
            Content = panel;
            Update();
        }

        /// <summary>
        /// An auto-property: assigning it leaves the summary as it was until Update runs, unlike
        /// the concrete table, whose setter refreshes itself.
        /// </summary>
        internal SteelColumnProperties? Beam { get; set; } = new SteelColumnProperties();

        public void Update()
        {
            // A null Beam clears the text; a null grade still writes the grade label, with nothing
            // after it.
            _summary.Text = Beam == null ? string.Empty : $"Section: {Beam.SectionName}\nSteel grade: {Beam.SteelGrade?.Name}";
        }

        private void AdvancedButton_Click(object sender, RoutedEventArgs e)
        {
            BeamPropertiesTableHelper.OpenColumnDesignWindow(this, _stateService);
        }
    }

    /// <summary>
    /// The column design window edits a clone of the model, which replaces the model only when
    /// the window is closed with OK.
    /// </summary>
    internal static class BeamPropertiesTableHelper
    {
        internal static void OpenColumnDesignWindow(FrameworkElement owner, StateService stateService)
        {
            // The wait cursor covers the cloning and the whole dialog. ShowDialog blocks until the
            // window closes, so the arrow returns whether or not the model was replaced.
            owner.Cursor = Cursors.Wait;
            Library.Models.DaldaVoModel daldaVoModel = (Library.Models.DaldaVoModel)stateService.Model.Clone();
            ColumnDesign.ColumnDesignWindow columnSectionWindow = new(daldaVoModel, Enums.ColumnDesignTabOptions.SectionTab)
            {
                Owner = Window.GetWindow(owner)
            };

            // A null dialog result counts the same as not accepted.
            if (columnSectionWindow.ShowDialog().GetValueOrDefault())
            {
                stateService.Model = columnSectionWindow.Model;
            }
            owner.Cursor = Cursors.Arrow;
        }
    }
}
