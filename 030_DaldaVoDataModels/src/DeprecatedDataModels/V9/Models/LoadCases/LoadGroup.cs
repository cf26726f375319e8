/*
 * Describes a load group: its type, a custom load duration and three custom psi combination
 * factors. Each setter returns early on an equal value, the psi setters reject anything outside 0
 * to 1, and every accepted change raises PropertiesChangedEvent, which a LoadCase holding the
 * group re-raises.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V9.Enums;

namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Models.LoadCases;

internal class LoadGroup
{
    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    public LoadGroupType Type
    {
        get
        {
            return _type;
        }
        set
        {
            if (value == this.Type) return;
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
            // Equality is tested before range checking, so assigning the current value never
            // throws.
            if (value == this.CustomPsi0) return;

            // 0<=value<=1
            if (!double.IsFinite(value) ||
                value < 0 ||
                value > 1) throw new ArgumentOutOfRangeException($"'{value}' is not a valid input", nameof(CustomPsi0));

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
            // Same equality-first check and 0 to 1 rule as CustomPsi0.
            if (value == CustomPsi1) return;

            // 0<=value<=1
            if (!double.IsFinite(value) ||
                value < 0 ||
                value > 1) throw new ArgumentOutOfRangeException($"'{value}' is not a valid input", nameof(CustomPsi1));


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
            // Same equality-first check and 0 to 1 rule as CustomPsi0.
            if (value == this.CustomPsi2) return;

            // 0<=value<=1
            if (!double.IsFinite(value) ||
                value < 0 ||
                value > 1) throw new ArgumentOutOfRangeException($"'{value}' is not a valid input", nameof(CustomPsi2));


            _customPsi2 = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public LoadDuration CustomLoadDuration
    {
        get
        {
            return _customPLoadDuration;
        }
        set
        {
            if (value == this.CustomLoadDuration) return;
            _customPLoadDuration = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// A new group is PermanentLoad with permanent duration and all psi factors at 1.0.
    /// </summary>
    private LoadGroupType _type = LoadGroupType.PermanentLoad;
    private LoadDuration _customPLoadDuration = LoadDuration.Permanent;

    // Psi factors according to EN-1990
    private double _customPsi0 = 1.0;
    private double _customPsi1 = 1.0;
    private double _customPsi2 = 1.0;


}
