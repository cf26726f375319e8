/*
 * Holds the settings of a load group: its type, three psi factors limited to 0 through 1 and
 * defaulting to 1.0, and a load duration defaulting to permanent. Each setter returns early when
 * the value is unchanged, validates where needed, stores the value and then raises
 * PropertiesChangedEvent, which LoadCase forwards to its own subscribers.
 */
using DaldaVo.Library.Models.Enums;
using System;

namespace DaldaVo.Library.Models.LoadCases
{
    public class LoadGroup
    {
        public event EventHandler<EventArgs> PropertiesChangedEvent;

        #region Properties
        private LoadGroupType _type = LoadGroupType.PermanentLoad;
        public LoadGroupType Type
        {
            get => _type;
            set
            {
                // No event is raised for a repeated type, so subscribers react only to real
                // changes.
                if (value == this.Type)
                    return;
                _type = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        private double _customPsi0 = 1.0;
        public double CustomPsi0
        {
            get => _customPsi0;
            set
            {
                // The early return comes before validation, so assigning the current value never
                // throws; NaN never equals itself, so it always reaches the range check.
                if (value == this.CustomPsi0)
                    return;
                // NaN is tested separately because every comparison with NaN is false, so it would
                // otherwise pass; for example 0.7 is stored, while 1.2 or -0.1 throws, keeps the
                // old value and raises no event.
                if (double.IsNaN(value) || value < 0.0 || value > 1.0)
                    throw new ArgumentOutOfRangeException($"'{value}' is not a valid input", nameof(this.CustomPsi0));
                _customPsi0 = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        private double _customPsi1 = 1.0;
        public double CustomPsi1
        {
            get => _customPsi1;
            set
            {
                if (value == this.CustomPsi1)
                    return;
                if (double.IsNaN(value) || value < 0.0 || value > 1.0)
                    throw new ArgumentOutOfRangeException($"'{value}' is not a valid input", nameof(this.CustomPsi1));
                _customPsi1 = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        private double _customPsi2 = 1.0;
        public double CustomPsi2
        {
            get => _customPsi2;
            set
            {
                if (value == this.CustomPsi2)
                    return;
                if (double.IsNaN(value) || value < 0.0 || value > 1.0)
                    throw new ArgumentOutOfRangeException($"'{value}' is not a valid input", nameof(this.CustomPsi2));
                _customPsi2 = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        private LoadDuration _customPLoadDuration = LoadDuration.Permanent;
        public LoadDuration CustomLoadDuration
        {
            get => _customPLoadDuration;
            set
            {
                if (value == this.CustomLoadDuration)
                    return;
                _customPLoadDuration = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        #endregion
    }
}
