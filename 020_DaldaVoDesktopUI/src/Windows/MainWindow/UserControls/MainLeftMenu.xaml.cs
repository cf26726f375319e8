using System.Windows.Controls;
using DaldaVo.DesktopUI.Extensions;
using DaldaVo.DesktopUI.Services;
using DaldaVo.Library.Models;

namespace DaldaVo.DesktopUI.Windows.MainWindow.UserControls
{
    /// <summary>
    /// The model input of the main window: the column, its supports, the loads of each load case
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
            SupportsTable.SetModel(model);
            LoadsTable.SetModel(model);
        }
    }
}
