using System.Windows;
using System.Windows.Controls;
using DaldaVo.DesktopUI.Services;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.Materials.Concrete;

namespace DaldaVo.DesktopUI.Windows.MainWindow.UserControls.BeamProperties
{
    /// <summary>
    /// Shows the concrete column's section type and chooses its strength class and longitudinal
    /// reinforcement; the column design window, opened with the button, edits the section.
    /// </summary>
    public class ConcreteBeamPropertiesInputTable : UserControl
    {
        private readonly StateService _stateService = StateService.GetInstance();
        private readonly TextBlock _summary = new() { Margin = new Thickness(5), TextWrapping = TextWrapping.Wrap };
        // Not synchronised, as in the timber table, so the list's current item never picks a value.
        private readonly ComboBox _concreteClass = new() { Margin = new Thickness(5), MinWidth = 100, IsSynchronizedWithCurrentItem = false, DisplayMemberPath = "Name" };
        private readonly ComboBox _reinforcement = new() { Margin = new Thickness(5), MinWidth = 100, IsSynchronizedWithCurrentItem = false, DisplayMemberPath = "Name" };
        private ConcreteColumnProperties _beam = new RectangularConcreteColumnProperties();

        public ConcreteBeamPropertiesInputTable()
        {
            Button advancedButton = new() { Content = "Column design...", Margin = new Thickness(5), HorizontalAlignment = HorizontalAlignment.Left };
            advancedButton.Click += (s, e) => BeamPropertiesTableHelper.OpenColumnDesignWindow(this, _stateService);
            // As in the timber table, a choice is written into Beam, the model's column while this
            // tab is shown, so the model's change event starts the recalculation and the undo step.
            // Showing the current value selects the same instance again, which the setters ignore.
            _concreteClass.SelectionChanged += (s, e) =>
            {
                if (_concreteClass.SelectedItem is ConcreteStrengthClass concreteClass)
                    Beam.ConcreteStrengthClass = concreteClass;
            };
            _reinforcement.SelectionChanged += (s, e) =>
            {
                if (_reinforcement.SelectedItem is Reinforcement reinforcement)
                    Beam.LongitudinalReinforcement = reinforcement;
            };
            StackPanel panel = new();
            panel.Children.Add(_summary);
            panel.Children.Add(GetRow("Concrete:", _concreteClass));
            panel.Children.Add(GetRow("Reinforcement:", _reinforcement));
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
            _summary.Text = $"Section: {Beam.GetType().Name.Replace("ColumnProperties", string.Empty).Replace("Properties", string.Empty)}";
            // The options are the standard ones, with the current class or steel in its place; a
            // custom one from a file is listed last, so it is shown and can be chosen back. Another
            // class keeps the current aggregate size.
            _concreteClass.ItemsSource = StandardConcreteStrengthClass.StanddardConcreteStrengthClasses
                .Select(name => name == Beam.ConcreteStrengthClass.Name ? Beam.ConcreteStrengthClass : new StandardConcreteStrengthClass(name) { AggregateSize = Beam.ConcreteStrengthClass.AggregateSize })
                .Append(Beam.ConcreteStrengthClass).Distinct().ToList();
            _concreteClass.SelectedItem = Beam.ConcreteStrengthClass;
            _reinforcement.ItemsSource = StandardReinforcement.GetAll().Cast<Reinforcement>().Append(Beam.LongitudinalReinforcement).Distinct().ToList();
            _reinforcement.SelectedItem = Beam.LongitudinalReinforcement;
        }

        private static StackPanel GetRow(string label, ComboBox comboBox)
        {
            StackPanel row = new() { Orientation = Orientation.Horizontal };
            row.Children.Add(new TextBlock { Text = label, Margin = new Thickness(5), VerticalAlignment = VerticalAlignment.Center, MinWidth = 90 });
            row.Children.Add(comboBox);
            return row;
        }
    }
}
