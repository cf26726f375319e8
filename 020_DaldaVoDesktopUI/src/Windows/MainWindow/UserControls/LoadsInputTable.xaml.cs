using System.Windows;
using System.Windows.Controls;
using DaldaVo.DesktopUI.Services;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.LoadCases;
using DaldaVo.Library.Models.Loads;

namespace DaldaVo.DesktopUI.Windows.MainWindow.UserControls
{
    /// <summary>
    /// The point loads, normal point loads and distributed loads of the chosen load case, added,
    /// edited and deleted in the grids. The button of a distributed load's normal load opens its
    /// eccentricities. Headers follow the report: z with the strong axis, y with the weak axis.
    /// </summary>
    public partial class LoadsInputTable : UserControl
    {
        public LoadsInputTable()
        {
            InitializeComponent();
            DistributedNormalLoadColumn.InternalButtonClick += NormalLoadButton_Click;
            string length = UnitService.XAxesConverter.DisplayUnit;
            string force = UnitService.ForceConverter.DisplayUnit;
            string moment = UnitService.BendingMomentConverter.DisplayUnit;
            string geometry = UnitService.GeometryConverter.DisplayUnit;
            string distributedForce = UnitService.DistributedForceConverter.DisplayUnit;
            PointLoadLocationColumn.Header = $"x [{length}]";
            StrongAxisLoadColumn.Header = $"Fz [{force}]";
            WeakAxisLoadColumn.Header = $"Fy [{force}]";
            StrongAxisMomentColumn.Header = $"My [{moment}]";
            WeakAxisMomentColumn.Header = $"Mz [{moment}]";
            NormalPointLoadLocationColumn.Header = $"x [{length}]";
            NormalLoadColumn.Header = $"N [{force}]";
            StrongAxisEccentricityColumn.Header = $"ez [{geometry}]";
            WeakAxisEccentricityColumn.Header = $"ey [{geometry}]";
            StartColumn.Header = $"x1 [{length}]";
            EndColumn.Header = $"x2 [{length}]";
            DistributedNormalLoadColumn.Header = $"n [{distributedForce}]";
            StrongAxisLoadStartColumn.Header = $"fz1 [{distributedForce}]";
            StrongAxisLoadEndColumn.Header = $"fz2 [{distributedForce}]";
            WeakAxisLoadStartColumn.Header = $"fy1 [{distributedForce}]";
            WeakAxisLoadEndColumn.Header = $"fy2 [{distributedForce}]";
        }

        /// <summary>
        /// The load case chosen before stays chosen when the new model has one of that name, as
        /// after an undo; otherwise the first load case is chosen.
        /// </summary>
        internal void SetModel(DaldaVoModel model)
        {
            string? selectedName = (LoadCaseComboBox.SelectedItem as LoadCase)?.Name;
            // The handler waits while the list is replaced, so the rows are built once, below.
            LoadCaseComboBox.SelectionChanged -= LoadCaseComboBox_SelectionChanged;
            LoadCaseComboBox.ItemsSource = model.LoadCases.ToList();
            LoadCaseComboBox.SelectedItem = model.LoadCases.FirstOrDefault(item => item.Name == selectedName) ?? model.LoadCases.FirstOrDefault();
            LoadCaseComboBox.SelectionChanged += LoadCaseComboBox_SelectionChanged;
            SetLoads();
        }

        private void LoadCaseComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e) => SetLoads();

        private void SetLoads()
        {
            LoadCase? loadCase = LoadCaseComboBox.SelectedItem as LoadCase;
            NoLoadCaseText.Visibility = loadCase == null ? Visibility.Visible : Visibility.Collapsed;
            LoadTables.Visibility = loadCase == null ? Visibility.Collapsed : Visibility.Visible;
            if (loadCase == null) return;

            PointLoadsDataGrid.ItemsSource = new ModelRows<PointLoadRowViewModel, PointLoad>(loadCase.PointLoads, load => new PointLoadRowViewModel(load));
            NormalPointLoadsDataGrid.ItemsSource = new ModelRows<NormalPointLoadRowViewModel, NormalPointLoad>(loadCase.NormalPointLoads, load => new NormalPointLoadRowViewModel(load));
            DistributedLoadsDataGrid.ItemsSource = new ModelRows<DistributedLoadRowViewModel, DistributedLoad>(loadCase.DistributedLoads, load => new DistributedLoadRowViewModel(load));
        }

        private void NormalLoadButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender is Button { DataContext: DistributedLoadRowViewModel row } button)
                DistributedLoadEccentricityPopupUC.Show(row, button);
        }
    }
}
