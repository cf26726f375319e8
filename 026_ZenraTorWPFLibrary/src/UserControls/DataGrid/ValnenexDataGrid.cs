namespace ZenraTor.WPF.Library.UserControls.DataGrid;

/// <summary>
/// The PolyDataGrid under the name the concrete views use.
/// </summary>
public class ValnenexDataGrid : PolyDataGrid
{
}
