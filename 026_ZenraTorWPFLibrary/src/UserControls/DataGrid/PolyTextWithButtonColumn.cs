namespace ZenraTor.WPF.Library.UserControls.DataGrid;

/// <summary>
/// The ValnenexTextWithButtonColumn under the name the desktop views use.
/// </summary>
public class PolyTextWithButtonColumn : ValnenexTextWithButtonColumn
{
}
