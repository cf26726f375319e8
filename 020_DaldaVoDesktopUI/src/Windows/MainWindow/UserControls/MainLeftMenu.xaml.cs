using System.Windows.Controls;
using DaldaVo.DesktopUI.Extensions;
using DaldaVo.DesktopUI.Services;
using DaldaVo.Library.Models;

namespace DaldaVo.DesktopUI.Windows.MainWindow.UserControls
{
    /// <summary>
    /// The model input of the main window: the column, the eccentricities of the distributed loads
    /// and the settings. Each new model is handed to every part.
    /// </summary>
    public partial class MainLeftMenu : UserControl
    {
        private readonly StateService _stateService = StateService.GetInstance();

        public MainLeftMenu()
        {
            InitializeComponent();
            SetModel();
            _stateService.NewModelEvent += (s, e) => SetModel();
            _stateService.PropertiesChangedEvent += (s, e) => SetDistributedLoads();
        }

        private void SetModel()
        {
            DaldaVoModel model = _stateService.Model;
            DesignSettingsUserControl.SetModel(model);
            LoadCombinationSettingsUserControl.SetModel(model);
            ConcreteBucklingSettingsUserControl.SetModel(model);
            LoadAttackPointUserControl.SetModel(model.BucklingSettings, model.ColumnProperties.GetColumnMaterialType());
            CreepSettingsUserControl.SetModel(model);
            ServiceClassSettingUserControl.SetModel(model.DesignSettings);
            SetDistributedLoads();
        }

        /// <summary>
        /// One row for each distributed load of each load case.
        /// </summary>
        private void SetDistributedLoads()
        {
            DistributedLoadsDataGrid.ItemsSource = _stateService.Model.LoadCases
                .SelectMany(loadCase => loadCase.DistributedLoads.Select(load => new DistributedLoadRowViewModel(load, loadCase.Name)))
                .ToList();
        }

        private void EccentricityButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (sender is Button { DataContext: DistributedLoadRowViewModel row } button)
                DistributedLoadEccentricityPopupUC.Show(row, button);
        }
    }
}
