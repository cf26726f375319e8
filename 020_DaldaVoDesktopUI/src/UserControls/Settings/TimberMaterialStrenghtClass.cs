using System.Windows.Controls;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.Materials.Timber;

namespace DaldaVo.DesktopUI.UserControls.Settings;

/// <summary>
/// Picks the strength class of a timber column from the standard grades; a new choice raises
/// MaterialChangedEvent.
/// </summary>
public class TimberMaterialStrenghtClass : UserControl
{
    private readonly ComboBox _gradeBox = new() { MinWidth = 120, DisplayMemberPath = "Name" };
    private TimberColumnProperties? _model;

    public TimberMaterialStrenghtClass()
    {
        // The grade list is built once per control.
        _gradeBox.ItemsSource = StandardTimberGrade.GetAll().ToList();
        _gradeBox.SelectionChanged += GradeBox_SelectionChanged;
        DockPanel row = new() { Margin = new System.Windows.Thickness(5, 2, 5, 2) };
        TextBlock text = new() { Text = "Strength class", Width = 150 };
        DockPanel.SetDock(text, Dock.Left);
        row.Children.Add(text);
        row.Children.Add(_gradeBox);
        Content = row;
    }

    public event EventHandler<EventArgs>? MaterialChangedEvent;

    internal void SetModel(TimberColumnProperties timberColumnProperties)
    {
        // _model stays null while the selection is set from code, so the SelectionChanged this
        // causes neither writes the grade back nor raises MaterialChangedEvent.
        _model = null;
        // Grades are matched by Name rather than by reference. No match, or no grade, leaves the
        // box empty.
        _gradeBox.SelectedItem = _gradeBox.Items.OfType<StandardTimberGrade>().FirstOrDefault(item => item.Name == timberColumnProperties.TimberGrade?.Name);
        _model = timberColumnProperties;
    }

    private void GradeBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Ignores changes while no model is set and clearing the selection.
        if (_model == null || _gradeBox.SelectedItem is not StandardTimberGrade grade) return;
        _model.TimberGrade = grade;
        MaterialChangedEvent?.Invoke(this, EventArgs.Empty);
    }
}
