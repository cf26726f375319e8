using System.Windows.Controls;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.Materials.Steel;

namespace DaldaVo.DesktopUI.UserControls;

/// <summary>
/// Picks the steel grade of a steel column from the standard grades.
/// </summary>
public class SteelGradeSettingsUC : UserControl
{
    public SteelGradeSettingsUC()
    {
        StackPanel panel = new();
        SettingsEditor.AddComboBox(panel, "Steel grade", StandardSteelGrade.GetAll().ToList(), "SteelGrade");
        Content = panel;
    }

    internal void SetModel(SteelColumnProperties steelColumnProperties)
    {
        DataContext = steelColumnProperties;
    }
}
