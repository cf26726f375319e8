/*
 * Exposes the concrete fck and the reinforcement and stirrup fyk values for editing. The fields
 * hold SI values, and StressConverter converts them to the display unit on each get and back to SI
 * on each set. Each set raises ChangedEvent so the owner can react to an edit. SetModel loads the
 * fields straight from a RectangularConcreteSection, which raises no ChangedEvent, and then raises
 * PropertyChanged for the three values and the unit label.
 */
using static BelveZa.Concrete.DesktopUI.Library.Services.UnitService;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Controls;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.LeftMenu
{
    public partial class MaterialDropUserControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// All three fields hold SI values; only the properties use the display unit.
        /// </summary>
        private double _fykStirrups;
        private double _fykReinforcement;
        private double _fck;

        public event EventHandler<EventArgs>? ChangedEvent;
        public event PropertyChangedEventHandler? PropertyChanged;

        public double FykStirrups
        {
            get => StressConverter.GetValue(_fykStirrups);
            set
            {
                _fykStirrups = StressConverter.GetSIValue(value);
                // Fires on every set, even when the value is unchanged.
                ChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public double FykReinforcement
        {
            get => StressConverter.GetValue(_fykReinforcement);
            set
            {
                _fykReinforcement = StressConverter.GetSIValue(value);
                ChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public double Fck
        {
            get => StressConverter.GetValue(_fck);
            set
            {
                _fck = StressConverter.GetSIValue(value);
                ChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public string StressUnit{ get => StressConverter.DisplayUnit; }

        public MaterialDropUserControl()
        {
            InitializeComponent();
        }

        public void SetModel(RectangularConcreteSection concreteModel)
        {
            // The fields are loaded before the notifications, so bindings read the new values.
            UpdateConcreteMaterial(concreteModel);
            OnPropertyChanged(nameof(Fck));
            OnPropertyChanged(nameof(FykStirrups));
            OnPropertyChanged(nameof(FykReinforcement));
            // Included so the unit label also refreshes when the view reloads.
            OnPropertyChanged(nameof(StressUnit));
        }

        private void UpdateConcreteMaterial(RectangularConcreteSection concreteModel)
        {
            _fck = concreteModel.Material.fck;

            // A null or empty list makes this false, so the previous reinforcement fyk is kept.
            if (concreteModel.LongitudinalReinforcements?.Count > 0)
            {
                _fykReinforcement = concreteModel.LongitudinalReinforcements.First().Material.fyk;
            }
            // Read unconditionally, so the section must hold at least one shear reinforcement or
            // First() throws.
            _fykStirrups = concreteModel.ShearReinforcements.First().Material.fyk;
        }

        private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
