using System.Windows.Controls;
using DaldaVo.DesktopUI.Services;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.Supports;

namespace DaldaVo.DesktopUI.Windows.MainWindow.UserControls
{
    /// <summary>
    /// The supports of the model, which also give the column its length: one row each, added,
    /// edited and deleted in the grid.
    /// </summary>
    public partial class SupportsInputTable : UserControl
    {
        public SupportsInputTable()
        {
            InitializeComponent();
            LocationColumn.Header = $"x [{UnitService.XAxesConverter.DisplayUnit}]";
        }

        internal void SetModel(DaldaVoModel model)
        {
            SupportsDataGrid.ItemsSource = new ModelRows<SupportRowViewModel, Support>(model.Supports, support => new SupportRowViewModel(support));
        }
    }
}
