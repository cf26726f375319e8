/*
 * Holds relative humidity, t0 and a creep flag for data binding, filled from an SLSSettings.
 * SetModel copies the three values into backing fields and then raises PropertyChanged for each,
 * so bound views refresh together. The public setters only write the field and raise nothing, so a
 * value changed in code outside SetModel is not announced.
 */
using static BelveZa.Concrete.DesktopUI.Library.Services.UnitService;
using BelveZa.Concrete.Library.Models.Settings;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Controls;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.LeftMenu
{
    public partial class CreepAndShrinkageUC : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Writes the field with no notification, so a binding pushing a new value works but code
        /// setting it won't refresh the view.
        /// </summary>
        public double RH { get => _RH; set => _RH = value; }
        private double _RH;

        public double t0 { get => _t0; set => _t0 = value; }
        private double _t0;

        public bool creep { get => _creep; set => _creep = value; }
        private bool _creep;

        public string TimeUnit
        { get => TimeConverter.DisplayUnit; }
        public string NumberUnit
        { get => UtilizationConverter.DisplayUnit; }

        public CreepAndShrinkageUC()
        {
            InitializeComponent();
            // SetModel reads only RH, t0 and IncludeCreepAndShringkage, so the NaN arguments are
            // never read by this control.
            SetModel(new SLSSettings(55, 28, true, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN));
        }

        internal void SetModel(SLSSettings Model)
        {
            _RH = Model.RH;
            _t0 = Model.t0;
            _creep = Model.IncludeCreepAndShringkage;

            UpdateProperties();
        }

        /// <summary>
        /// The names are plain strings, so renaming a property without changing its string here
        /// stops its binding from refreshing.
        /// </summary>
        private void UpdateProperties()
        {
            OnPropertyChanged("RH");
            OnPropertyChanged("t0");
            OnPropertyChanged("creep");
        }

        private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
