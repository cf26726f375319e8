/*
 * Left-hand settings menu for steel column design that passes the model and the steel section
 * properties on to its child settings controls.
 */
using DaldaVo.DesktopUI.Enums;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.ColumnProperties;
using System.Windows;
using System.Windows.Controls;

namespace DaldaVo.DesktopUI.Windows.ColumnDesign.UserControls.SteelColumnDesign.SteelUserControls
{
    /// <summary>
    /// Interaction logic for SteelColumnDesignLeftMenu.xaml
    /// </summary>
    public partial class SteelColumnDesignLeftMenu : UserControl
    {
        public SteelColumnDesignLeftMenu()
        {
            InitializeComponent();

            // Done at construction so the design settings show only steel options and the fire
            // settings use steel temperature from the start.
            DesignSettingUserControl.SetVisibilitySettings(showSteel: true, showTimber: false, showConcrete: false);
            FireSettingsUserControl.UseSteelTemperature(true, true);
        }

        internal SteelColumnProperties SteelBeamProperties
        {
            get;
            set;
        }

        internal void SetModel(DaldaVoModel model)
        {
            DesignSettingUserControl.SetModel(model);
            FireSettingsUserControl.SetModel(model);
            // Buckling settings get only the model's BucklingSettings, tagged as steel.
            BucklingSettingsUserControl.SetModel(model.BucklingSettings, BeamMaterialType.Steel);
        }

        internal void SetSteelBeamProperties(SteelColumnProperties steelBeamProperties)
        {
            // Holds the properties last passed in here.
            SteelBeamProperties = steelBeamProperties;
            SteelGradeUserControl.SetModel(steelBeamProperties);
            // Refreshed after the grade control gets the new properties so that the design
            // settings binding reads current values.
            DesignSettingUserControl.UpdateBinding();
        }

        internal void UpdateFireSetting()
        {
            FireSettingsUserControl.Update();
        }
    }
}
