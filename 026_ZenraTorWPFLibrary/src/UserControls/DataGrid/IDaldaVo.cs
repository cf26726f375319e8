namespace ZenraTor.WPF.Library.UserControls.DataGrid;

/// <summary>
/// A grid column that can be shown in the advanced view, the simple view, or both.
/// </summary>
public interface IDaldaVo
{
    bool IsAdvanced { get; set; }
    bool IsSimple { get; set; }
}
