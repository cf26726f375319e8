using System.Windows;
using System.Windows.Controls;
using DaldaVo.DesktopUI.Services;
using DaldaVo.Library.Models.ColumnProperties;

namespace DaldaVo.DesktopUI.Windows.MainWindow.UserControls.BeamProperties
{
    /// <summary>
    /// Shows the concrete column's section type and strength class; the column design window,
    /// opened with the button, edits them.
    /// </summary>
    public class ConcreteBeamPropertiesInputTable : UserControl
    {
        private readonly StateService _stateService = StateService.GetInstance();
        private readonly TextBlock _summary = new() { Margin = new Thickness(5), TextWrapping = TextWrapping.Wrap };
        private ConcreteColumnProperties _beam = new RectangularConcreteColumnProperties();

        public ConcreteBeamPropertiesInputTable()
        {
            Button advancedButton = new() { Content = "Column design...", Margin = new Thickness(5), HorizontalAlignment = HorizontalAlignment.Left };
            advancedButton.Click += (s, e) => BeamPropertiesTableHelper.OpenColumnDesignWindow(this, _stateService);
            StackPanel panel = new();
            panel.Children.Add(_summary);
            panel.Children.Add(advancedButton);
            Content = panel;
            Update();
        }

        internal ConcreteColumnProperties Beam
        {
            get => _beam;
            set
            {
                _beam = value;
                Update();
            }
        }

        public void Update()
        {
            _summary.Text = $"Section: {Beam.GetType().Name.Replace("ColumnProperties", string.Empty).Replace("Properties", string.Empty)}\nConcrete: {Beam.ConcreteStrengthClass?.Name}";
        }
    }
}
