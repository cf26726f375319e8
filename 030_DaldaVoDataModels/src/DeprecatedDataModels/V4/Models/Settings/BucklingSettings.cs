/*
 * Holds a member's buckling restraints and load positions, each in a field with a default.
 * PropertiesChangedEvent is raised only when a setter actually changes a value.
 * RestrainedAgainstWeakAxisDeflection combines the weak-axis restraint with the twist flag into
 * one answer.
 */
using System;
using DaldaVo.DataModels.DeprecatedDataModels.V4.Enums;

namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Models.Settings
{
    internal class BucklingSettings
    {
        /// <summary>
        /// Defaults: weak axis Free, strong axis and twist not restrained, both load points at Top.
        /// </summary>
        private WeakAxisRestraint _weakAxisRestrained = WeakAxisRestraint.Free;
        private bool _strongAxisRestrained = false;
        private bool _twistRestrained = false;
        private LoadAttackPoint _strongAxisloadAttackPoint = LoadAttackPoint.Top;
        private LoadAttackPoint _weakAxisLoadAttackPoint = LoadAttackPoint.Top;

        public BucklingSettings() { }

        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        public WeakAxisRestraint WeakAxisRestrained
        {
            get { return _weakAxisRestrained; }
            set
            {
                // Same-value assignments return early, so setting a property to its current value
                // raises no event; the other setters follow the same pattern.
                if (value == WeakAxisRestrained) return;
                _weakAxisRestrained = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool StrongAxisRestrained
        {
            get { return _strongAxisRestrained; }
            set
            {
                if (value == StrongAxisRestrained) return;
                _strongAxisRestrained = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool TwistRestrained
        {
            get { return _twistRestrained; }
            set
            {
                if (value == TwistRestrained) return;
                _twistRestrained = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public LoadAttackPoint StrongAxisLoadAttackPoint
        {
            get { return _strongAxisloadAttackPoint; }
            set
            {
                if (value == StrongAxisLoadAttackPoint) return;
                _strongAxisloadAttackPoint = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public LoadAttackPoint WeakAxisLoadAttackPoint
        {
            get { return _weakAxisLoadAttackPoint; }
            set
            {
                if (value == WeakAxisLoadAttackPoint) return;
                _weakAxisLoadAttackPoint = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool RestrainedAgainstWeakAxisDeflection()
        {
            // True when the weak axis is Restraint, and always false for Free. Any other value
            // counts only together with TwistRestrained. Example: such a value with
            // TwistRestrained false gives false; setting TwistRestrained to true makes it true.
            if (WeakAxisRestrained == WeakAxisRestraint.Restraint)
                return true;
            else if (WeakAxisRestrained != WeakAxisRestraint.Free && TwistRestrained)
                return true;
            else
                return false;
        }
    }
}
