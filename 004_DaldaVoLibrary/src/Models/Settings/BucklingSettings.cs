/*
 * Holds a member's buckling options: weak-axis, strong-axis and twist restraint, load attack
 * points for both axes, the concrete buckling method for the normal and fire cases, and optional
 * LFactor values. Each setter returns without doing anything when the value equals the current
 * one; otherwise it stores the value and raises PropertiesChangedEvent, so listeners hear only
 * real changes. The two LFactor setters also check their range before that comparison.
 * RestrainedAgainstWeakAxisDeflection reads the weak-axis and twist settings together to give one
 * yes/no answer.
 */
using DaldaVo.Library.Models.Enums;
using BelveZa.Library.Models;
using System;

namespace DaldaVo.Library.Models.Settings
{
    public class BucklingSettings
    {
        private WeakAxisRestraint _weakAxisRestrained = WeakAxisRestraint.Free;
        private bool _strongAxisRestrained = false;
        private bool _twistRestrained = false;
        private LoadAttackPoint _strongAxisloadAttackPoint = LoadAttackPoint.Top;
        private LoadAttackPoint _weakAxisLoadAttackPoint = LoadAttackPoint.Top;
        private ConcreteBucklingMethod _concreteBucklingMethod = ConcreteBucklingMethod.GeneralMethod;
        private ConcreteBucklingMethod _concreteBucklingMethodFire =  ConcreteBucklingMethod.GeneralMethod;
        /// <summary>
        /// Null means no factor has been set; the setters accept null or a positive finite value.
        /// </summary>
        private double? _LFactor = null;
        private double? _LFactorFire = null;

        public BucklingSettings()
        {
        }

        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        public WeakAxisRestraint WeakAxisRestrained
        {
            get => _weakAxisRestrained;
            set
            {
                // Compares through the getter, which reads the same field, so setting the current
                // value raises no event.
                if (value == WeakAxisRestrained)
                    return;
                _weakAxisRestrained = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool StrongAxisRestrained
        {
            get => _strongAxisRestrained;
            set
            {
                if (value == StrongAxisRestrained)
                    return;
                _strongAxisRestrained = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool TwistRestrained
        {
            get => _twistRestrained;
            set
            {
                if (value == TwistRestrained)
                    return;
                _twistRestrained = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public LoadAttackPoint StrongAxisLoadAttackPoint
        {
            get => _strongAxisloadAttackPoint;
            set
            {
                if (value == StrongAxisLoadAttackPoint)
                    return;
                _strongAxisloadAttackPoint = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public LoadAttackPoint WeakAxisLoadAttackPoint
        {
            get => _weakAxisLoadAttackPoint;
            set
            {
                if (value == WeakAxisLoadAttackPoint)
                    return;
                _weakAxisLoadAttackPoint = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public ConcreteBucklingMethod ConcreteBucklingMethod
        {
            get => _concreteBucklingMethod;
            set
            {
                if (value == ConcreteBucklingMethod)
                    return;
                _concreteBucklingMethod = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public ConcreteBucklingMethod ConcreteBucklingMethodFire
        {
            get => _concreteBucklingMethodFire;
            set
            {
                if (value == ConcreteBucklingMethodFire)
                    return;
                _concreteBucklingMethodFire = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public double? LFactor
        {
            get => _LFactor;
            set
            {
                // Rejects NaN, zero, negatives, double.MaxValue and positive infinity (which is at
                // least MaxValue), so 1.2 passes and 0 or -1 throws; null always passes and clears
                // the factor.
                if (value is not null && (double.IsNaN(value.Value) || value <= 0 || value >= double.MaxValue))
                    throw new ArgumentOutOfRangeException(nameof(LFactor), $"'{value}' is not a valid input for {nameof(LFactor)}");
                // Nullable equality counts null as equal to null, so clearing an unset factor
                // raises no event.
                if (value == LFactor)
                    return;
                _LFactor = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public double? LFactorFire
        {
            get => _LFactorFire;
            set
            {
                // Applies the same range rule as LFactor, and checks it before the equality test.
                if (value is not null && (double.IsNaN(value.Value) || value <= 0 || value >= double.MaxValue))
                    throw new ArgumentOutOfRangeException(nameof(LFactorFire), $"'{value}' is not a valid input for {nameof(LFactorFire)}");
                if (value == LFactorFire)
                    return;
                _LFactorFire = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Free never counts, whatever the twist setting; Restraint counts by itself; any other
        /// WeakAxisRestraint value counts only when TwistRestrained is also true.
        /// </summary>
        public bool RestrainedAgainstWeakAxisDeflection()
        {
            if (WeakAxisRestrained == WeakAxisRestraint.Restraint)
                return true;
            if (WeakAxisRestrained != WeakAxisRestraint.Free && TwistRestrained)
                return true;
            return false;
        }
    }
}
