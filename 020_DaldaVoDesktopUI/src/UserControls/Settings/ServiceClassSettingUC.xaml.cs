using System.Windows;
using System.Windows.Controls;
using DaldaVo.Library.Models.Enums;
using DaldaVo.Library.Models.Settings;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Tooltips;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DaldaVo.DesktopUI.UserControls.Settings
{
    /// <summary>
    /// Interaction logic for ServiceClassSettingUC.xaml
    /// </summary>
    public partial class ServiceClassSettingUC : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// The initial instance keeps the property non-null from construction on. The constructor
        /// then replaces it through SetModel.
        /// </summary>
        public DesignSettings DesignSettings { get; set; } = new DesignSettings(DesignCode.DefaultDesignCode);

        public ServiceClassSettingUC()
        {
            InitializeComponent();
            // Goes through SetModel so the tooltips are set and the radio buttons show the default
            // settings at once.
            SetModel(new DesignSettings(DesignCode.DefaultDesignCode));
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        public DaldaVo.Library.Models.Enums.ServiceClass ServiceClass
        {
            get
            {
                return DesignSettings.ServiceClass;
            }
            set
            {
                DesignSettings.ServiceClass = value;
            }
        }

        /// <summary>
        /// Replacing DesignSettings raises no PropertyChanged, so ResetBindings makes the radio
        /// buttons re-read the new object instead.
        /// </summary>
        public void SetModel(DesignSettings designSettings)
        {
            DesignSettings = designSettings;
            SetToolTip();
            ResetBindings();
        }

        private void SetToolTip()
        {
            // The tooltips are set on the dock elements, not on the radio buttons the bindings
            // refresh.
            dockRadioButtonService1.ToolTip =
                    new SimpleToolTip("EN 1995-1-1 2.3.1.3", "Service class 1 is characterised by a moisture content in the materials\ncorresponding to a temperature of 20°C and the relative humidity of\nthe surrounding air only exeeding 65% for a few weeks per year.");

            dockRadioButtonService2.ToolTip =
                    new SimpleToolTip("EN 1995-1-1 2.3.1.3", "Service class 2 is characterised by a moisture content in the materials\ncorresponding to a temperature of 20°C and the relative humidity of\nthe surrounding air only exeeding 85% for a few weeks per year.");

            dockRadioButtonService3.ToolTip = new SimpleToolTip("EN 1995-1-1 2.3.1.3", "Service class 3 is characterised by climatic conditions leading to\nhigher moisture content then in service class 2.");
        }

        private void ResetBindings()
        {
            // Update styles by binding when opened
            radioButtonService1.GetBindingExpression(RadioButton.IsCheckedProperty).UpdateTarget();
            // Each radio button needs a binding on IsChecked, or GetBindingExpression returns null
            // and this call throws.
            radioButtonService2.GetBindingExpression(RadioButton.IsCheckedProperty).UpdateTarget();
            radioButtonService3.GetBindingExpression(RadioButton.IsCheckedProperty).UpdateTarget();
        }

        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            // Pulls the current values into the radio buttons each time the expander opens.
            ResetBindings();
        }

        private void _Checked(object sender, RoutedEventArgs e)
        {
            // Raises PropertyChanged for the whole DesignSettings object, not for ServiceClass, so
            // listeners re-read the settings.
            OnPropertyChanged(nameof(DesignSettings));
        }

        private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
