/*
 * Left-side settings menu of the timber column design. It passes the model to the design, fire,
 * buckling and service class setting controls and the column properties to the grade control. It
 * also re-raises the grade control's material change as its own event.
 */
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.ColumnProperties;
using System;
using System.Windows;
using System.Windows.Controls;

namespace DaldaVo.DesktopUI.Windows.ColumnDesign.UserControls.TimberColumnDesign.TimberUserControls
{
    public partial class TimberColumnDesignLeftMenu : UserControl
    {
        public event EventHandler<EventArgs> MaterialChangedEvent;

        internal TimberColumnProperties TimberBeamProperties { get; set; }

        public TimberColumnDesignLeftMenu()
        {
            InitializeComponent();
            DesignSettingUserControlTimber.SetVisibilitySettings(false, true, false);
            FireSettingsUserControl.UseSteelTemperature(false, false);
            TimberGradeUserControl.MaterialChangedEvent += TimberGradeUserControl_MaterialChangedEvent;
        }

        internal void SetModel(DaldaVoModel model)
        {
            DesignSettingUserControlTimber.SetModel(model);
            FireSettingsUserControl.SetModel(model);
            // Buckling settings are shown for the timber material type.
            BucklingSettingsUserControl.SetModel(model.BucklingSettings, DesktopUI.Enums.BeamMaterialType.Timber);
            ServiceClassSettingUserControl.SetModel(model.DesignSettings);
        }
        internal void SetTimberBeamProperties(TimberColumnProperties timberBeamProperties)
        {
            TimberBeamProperties = timberBeamProperties;
            TimberGradeUserControl.SetModel(timberBeamProperties);
            // Refreshes the design settings binding only after the grade control has received the
            // new properties.
            DesignSettingUserControlTimber.UpdateBinding();
        }
        internal void UpdateFireSetting()
        {
            FireSettingsUserControl.Update();
        }

        private void TimberGradeUserControl_MaterialChangedEvent(object sender, EventArgs e)
        {
            // The sender is this menu, not the grade control.
            MaterialChangedEvent?.Invoke(this, e);
        }
    }
}
