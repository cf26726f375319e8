/*
 * Holds buckling restraint choices and load attack points for the two bending axes and for twist,
 * each starting as free or top. Every setter ignores a value equal to the current one. Otherwise
 * it stores the value and raises PropertiesChangedEvent once, so listeners see only real changes.
 * RestrainedAgainstWeakAxisDeflection combines the weak-axis choice and the twist flag into one
 * answer.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V5.Enums;
using System;

namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Models.Settings
{
    internal class BucklingSettings
    {
        private WeakAxisRestraint _weakAxisRestrained = WeakAxisRestraint.Free;
        private bool _strongAxisRestrained = false;
        private bool _twistRestrained = false;
        private LoadAttackPoint _strongAxisloadAttackPoint = LoadAttackPoint.Top;
        private LoadAttackPoint _weakAxisLoadAttackPoint = LoadAttackPoint.Top;

        public BucklingSettings()
        {
        }

        /// <summary>
        /// Raised with this object as sender and empty arguments after any property has actually
        /// changed.
        /// </summary>
        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        public WeakAxisRestraint WeakAxisRestrained
        {
            get
            {
                return _weakAxisRestrained;
            }
            set
            {
                if (value == WeakAxisRestrained) return;
                _weakAxisRestrained = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool StrongAxisRestrained
        {
            get
            {
                return _strongAxisRestrained;
            }
            set
            {
                if (value == StrongAxisRestrained) return;
                _strongAxisRestrained = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool TwistRestrained
        {
            get
            {
                return _twistRestrained;
            }
            set
            {
                if (value == TwistRestrained) return;
                _twistRestrained = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public LoadAttackPoint StrongAxisLoadAttackPoint
        {
            get
            {
                return _strongAxisloadAttackPoint;
            }
            set
            {
                if (value == StrongAxisLoadAttackPoint) return;
                _strongAxisloadAttackPoint = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public LoadAttackPoint WeakAxisLoadAttackPoint
        {
            get
            {
                return _weakAxisLoadAttackPoint;
            }
            set
            {
                if (value == WeakAxisLoadAttackPoint) return;
                _weakAxisLoadAttackPoint = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Depending on the weakaxis restraint type, twist might also be parsed into the equation.
        /// </summary>
        public bool RestrainedAgainstWeakAxisDeflection()
        {
            // A full weak-axis restraint counts on its own, whatever the twist setting. For
            // example, Restraint with twist free returns true, and Free with twist restrained
            // returns false.
            if (WeakAxisRestrained == WeakAxisRestraint.Restraint) return true;
            else if (WeakAxisRestrained != WeakAxisRestraint.Free && TwistRestrained) return true;      //If Weakaxis is restrained and we restrain twist, this condition is true.
            // Free always reaches this line, whatever TwistRestrained is.
            return false;
        }
    }
}
