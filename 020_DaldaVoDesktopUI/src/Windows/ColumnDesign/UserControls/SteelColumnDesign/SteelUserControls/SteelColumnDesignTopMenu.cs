/*
 * Shows a bold headline with the section name, the steel grade name and, when the result gives
 * one, the ULS utilization, beside a button that opens a modal details window for the section.
 * SetSteelBeamProperties and SetResult each store their input and rebuild the whole text through
 * Refresh, so they can be called in either order.
 */
using System.Windows;
using System.Windows.Controls;
using DaldaVo.DesktopUI.Services;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.Results;
using MiviZo.Steel.DesktopUI.Library.Windows;
using MiviZo.Steel.Library.Services;

namespace DaldaVo.DesktopUI.Windows.ColumnDesign.UserControls.SteelColumnDesign.SteelUserControls
{
    /// <summary>
    /// The steel column design's headline: the section, the steel grade and the governing ULS
    /// utilization of the latest result, with a button that shows the section's details.
    /// </summary>
    public class SteelColumnDesignTopMenu : UserControl
    {
        private readonly TextBlock _text = new() { Margin = new Thickness(5), FontWeight = FontWeights.Bold };
        private SteelColumnProperties? _steelColumnProperties;
        private DaldaVoSteelResult? _result;

        public SteelColumnDesignTopMenu()
        {
            Button detailsButton = new() { Content = "Section details", Margin = new Thickness(5) };
            detailsButton.Click += SectionDetails_Click;
            StackPanel panel = new() { Orientation = Orientation.Horizontal };
            panel.Children.Add(_text);
            panel.Children.Add(detailsButton);
            // The panel is the control's whole content, and _text is the only part of it that
            // changes later.
            Content = panel;
        }

        internal void SetSteelBeamProperties(SteelColumnProperties steelColumnProperties)
        {
            _steelColumnProperties = steelColumnProperties;
            Refresh();
        }

        internal void SetResult(DaldaVoSteelResult? result)
        {
            _result = result;
            Refresh();
        }

        internal void Refresh()
        {
            // With no properties set yet, this is a single space; a missing grade leaves a
            // trailing space.
            string text = $"{_steelColumnProperties?.SectionName} {_steelColumnProperties?.SteelGrade?.Name}";
            // No result, or no value from it, leaves the utilization part out.
            double? utilization = _result?.GetULSUtilization();
            if (utilization.HasValue)
                text += $"    ULS utilization: {UnitService.UtilizationConverter.GetDisplayString(utilization.Value)}";
            _text.Text = text;
        }

        private void SectionDetails_Click(object sender, RoutedEventArgs e)
        {
            // Nothing opens before a section is set, or for a name the catalogue does not know.
            if (_steelColumnProperties == null || new SectionService().GetSection(_steelColumnProperties.SectionName) is not { } section)
                return;

            // ShowDialog blocks until the details window closes.
            new SectionDetailsWindow(section, UnitService.GetUnitServiceForSection())
            {
                Owner = Window.GetWindow(this)
            }.ShowDialog();
        }
    }
}
