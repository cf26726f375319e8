using System.Windows;
using System.Windows.Controls;
using DaldaVo.DesktopUI.Services;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.Results;

namespace DaldaVo.DesktopUI.Windows.ColumnDesign.UserControls.SteelColumnDesign.SteelUserControls
{
    /// <summary>
    /// The steel column design's headline: the section, the steel grade and the governing ULS
    /// utilization of the latest result.
    /// </summary>
    public class SteelColumnDesignTopMenu : UserControl
    {
        private readonly TextBlock _text = new() { Margin = new Thickness(5), FontWeight = FontWeights.Bold };
        private SteelColumnProperties? _steelColumnProperties;
        private DaldaVoSteelResult? _result;

        public SteelColumnDesignTopMenu()
        {
            Content = _text;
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
            string text = $"{_steelColumnProperties?.SectionName} {_steelColumnProperties?.SteelGrade?.Name}";
            double? utilization = _result?.GetULSUtilization();
            if (utilization.HasValue)
                text += $"    ULS utilization: {UnitService.UtilizationConverter.GetDisplayString(utilization.Value)}";
            _text.Text = text;
        }
    }
}
