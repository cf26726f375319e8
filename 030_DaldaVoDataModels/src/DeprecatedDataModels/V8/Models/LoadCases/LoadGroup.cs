/*
 * A load group: its type plus custom psi factors and a load duration. Each setter raises
 * PropertiesChangedEvent only when the value actually changes. LoadGroup defines no equality, so
 * collections such as LoadCaseCollection tell groups apart by reference.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Models.LoadCases
{
    internal class LoadGroup
    {
        public event EventHandler<EventArgs>? PropertiesChangedEvent;
        /// <summary>
        /// Changing Type on a group shared by several cases changes it for all of them. It also
        /// moves the group to that type's place in LoadCaseCollection.GetLoadGroupOptions.
        /// </summary>
        public DaldaVo.DataModels.DeprecatedDataModels.V8.Enums.LoadGroupType Type
        {
            get
            {
                return _type;
            }
            set
            {
                if (value == Type) return;
                _type = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        public double CustomPsi0
        {
            get
            {
                return _customPsi0;
            }
            set
            {
                // NaN never equals the stored value, so it falls through to the range check and is
                // rejected. Accepted values lie in the closed range 0 to 1: for example, 0.7
                // passes and 1.2 throws; CustomPsi1 and CustomPsi2 use the same rule.
                if (value == CustomPsi0) return;
                if (double.IsNaN(value) || value < 0 || value > 1) throw new ArgumentOutOfRangeException(nameof(CustomPsi0), $"'{value}' is not a valid input");
                _customPsi0 = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        public double CustomPsi1
        {
            get
            {
                return _customPsi1;
            }
            set
            {
                if (value == CustomPsi1) return;
                if (double.IsNaN(value) || value < 0 || value > 1) throw new ArgumentOutOfRangeException(nameof(CustomPsi1), $"'{value}' is not a valid input");
                _customPsi1 = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        public double CustomPsi2
        {
            get
            {
                return _customPsi2;
            }
            set
            {
                if (value == CustomPsi2) return;
                if (double.IsNaN(value) || value < 0 || value > 1) throw new ArgumentOutOfRangeException(nameof(CustomPsi2), $"'{value}' is not a valid input");
                _customPsi2 = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        public DaldaVo.DataModels.DeprecatedDataModels.V8.Enums.LoadDuration CustomLoadDuration
        {
            get
            {
                return _customPLoadDuration;
            }
            set
            {
                if (value == CustomLoadDuration) return;
                _customPLoadDuration = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Defaults are a permanent group with permanent duration and all three psi factors at 1.
        /// The setters treat a first assignment of these same values as unchanged and raise
        /// nothing.
        /// </summary>
        private DaldaVo.DataModels.DeprecatedDataModels.V8.Enums.LoadGroupType _type = Enums.LoadGroupType.PermanentLoad;
        private DaldaVo.DataModels.DeprecatedDataModels.V8.Enums.LoadDuration _customPLoadDuration = Enums.LoadDuration.Permanent;
        private double _customPsi0 = 1;
        private double _customPsi1 = 1;
        private double _customPsi2 = 1;
    }
}
