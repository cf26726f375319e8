/*
 * Tracks whether steel, concrete and timber are shown, and keeps the child settings panels in step
 * with those flags. Each flag setter raises PropertiesChangedEvent and then passes all three flags
 * to DesignSettingsUserControl. SetModel hands one model to the fire, design and load-combination
 * panels and reapplies the flags. The checkbox handlers call FireSettingsView.UseSteelTemperature,
 * with a second flag that is true only when steel is shown without concrete or timber.
 */
using DaldaVo.Library.Models;
using System;
using System.Windows;
using System.Windows.Controls;



namespace DaldaVo.DesktopUI.Windows.LoadCombinations.UserControls
{
    /// <summary>
    /// Interaction logic for LeftMenuDisplayer.xaml
    /// </summary>
    public partial class LeftMenuDisplayer : UserControl
    {
        private bool _showSteel;
        private bool _showConcrete;
        private bool _showTimber;
        public event EventHandler<EventArgs> PropertiesChangedEvent;

        public LeftMenuDisplayer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Any set, even to the current value, raises the event and reapplies visibility. Note that
        /// SetVisibilitySettings takes steel, timber, concrete in that order.
        /// </summary>
        public bool ShowConcrete
        {
            get { return _showConcrete; }
            set
            {
                _showConcrete = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
                DesignSettingsUserControl.SetVisibilitySettings(ShowSteel, ShowTimber, ShowConcrete);
            }
        }
        public bool ShowSteel
        {
            get { return _showSteel; }
            set
            {
                _showSteel = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
                DesignSettingsUserControl.SetVisibilitySettings(ShowSteel, ShowTimber, ShowConcrete);
            }
        }
        public bool ShowTimber
        {
            get { return _showTimber; }
            set
            {
                _showTimber = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
                DesignSettingsUserControl.SetVisibilitySettings(ShowSteel, ShowTimber, ShowConcrete);
            }
        }

        internal void SetModel(DaldaVoModel model)
        {
            FireSettingsView.SetModel(model);
            DesignSettingsUserControl.SetModel(model);
            // Reapplies the current flags once the design panel has the new model.
            DesignSettingsUserControl.SetVisibilitySettings(ShowSteel, ShowTimber, ShowConcrete);
            LoadCombinationSettingsUC.SetModel(model);
        }        

        private void SteelCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // For example, checking steel while timber is shown passes (true, false), and with
            // neither other material shown it passes (true, true).
            if (ShowConcrete || ShowTimber)
            {
                FireSettingsView.UseSteelTemperature(true, false);
            }
            else
            {
                FireSettingsView.UseSteelTemperature(true, true);
            }
            
        }

        private void SteelCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            // Both flags are cleared no matter which other materials are shown.
            FireSettingsView.UseSteelTemperature(false, false);
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // Works out the same pair as SteelCheckBox_Checked, but only while ShowSteel is true;
            // otherwise FireSettingsView is left unchanged.
            if (ShowSteel && (ShowConcrete || ShowTimber))
            {
                FireSettingsView.UseSteelTemperature(true, false);
            }
            else if (ShowSteel)
            {
                FireSettingsView.UseSteelTemperature(true, true);
            }
            
        }
    }
}
