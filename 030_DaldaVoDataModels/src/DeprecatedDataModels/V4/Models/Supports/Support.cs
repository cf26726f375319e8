/*
 * Describes one support at a location along a member, with a free-text comment and six independent
 * conditions: elongation, deflection about both axes, rotation about both axes and torsion, all
 * starting Free. Each setter raises PropertiesChangedEvent on change, which is what lets a
 * PropertyChangedCollection forward it. SetDeflectionSupports and SetRotationSupports each replace
 * a group of conditions with a single event. IsActive reports whether any condition is other than
 * Free.
 */
using System;
using DaldaVo.DataModels.DeprecatedDataModels.V4.Enums;

namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Models.Supports
{
    internal class Support : IPropertyChanged
    {
        private double _location;
        private string? _comment;
        /// <summary>
        /// Each condition starts as its own Free instance; conditions are immutable, so a change
        /// always means assigning a new object.
        /// </summary>
        private SupportCondition _elongationSupport = new (false);
        private SupportCondition _weakAxisDeflectionSupport = new (false);
        private SupportCondition _strongAxisDeflectionSupport = new (false);
        private SupportCondition _weakAxisRotationSupport = new (false);
        private SupportCondition _strongAxisRotationSupport = new (false);
        private SupportCondition _torsionSupport = new (false);

        public Support() { }

        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        public double Location
        {
            get { return _location; }
            set
            {
                // The equality check runs before validation, so assigning the current value never
                // throws; NaN and values at or above double.MaxValue throw.
                if (value == Location) return;
                if (double.IsNaN(value) || value < double.MinValue || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(Location), $"'{value}' is not a valid input for {nameof(Location)}");
                _location = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public SupportCondition ElongationSupport
        {
            get { return _elongationSupport; }
            set
            {
                // SupportCondition defines no equality of its own, so this compares references: a
                // new instance with the same Type still raises the event.
                if (_elongationSupport == value) return;
                _elongationSupport = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public SupportCondition WeakAxisDeflectionSupport
        {
            get { return _weakAxisDeflectionSupport; }
            set
            {
                if (_weakAxisDeflectionSupport == value) return;
                _weakAxisDeflectionSupport = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public SupportCondition StrongAxisDeflectionSupport
        {
            get { return _strongAxisDeflectionSupport; }
            set
            {
                if (_strongAxisDeflectionSupport == value) return;
                _strongAxisDeflectionSupport = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public SupportCondition WeakAxisRotationSupport
        {
            get { return _weakAxisRotationSupport; }
            set
            {
                if (_weakAxisRotationSupport == value) return;
                _weakAxisRotationSupport = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public SupportCondition StrongAxisRotationSupport
        {
            get { return _strongAxisRotationSupport; }
            set
            {
                if (_strongAxisRotationSupport == value) return;
                _strongAxisRotationSupport = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public SupportCondition TorsionSupport
        {
            get { return _torsionSupport; }
            set
            {
                if (_torsionSupport == value) return;
                _torsionSupport = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public string? Comment
        {
            get { return _comment; }
            set
            {
                if (value == _comment) return;
                _comment = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public void SetDeflectionSupports(bool isFixed)
        {
            // Torsion is grouped with the two deflection conditions. The early returns apply only
            // when all three already have the requested type; otherwise all three are replaced,
            // and a Spring condition matches neither type. Example: weak and strong Fixed with
            // torsion Free and isFixed true replaces all three and raises one event.
            if (isFixed
                && WeakAxisDeflectionSupport.Type == SupportConditionType.Fixed
                && StrongAxisDeflectionSupport.Type == SupportConditionType.Fixed
                && TorsionSupport.Type == SupportConditionType.Fixed) return;
            else if (!isFixed
                && WeakAxisDeflectionSupport.Type == SupportConditionType.Free
                && StrongAxisDeflectionSupport.Type == SupportConditionType.Free
                && TorsionSupport.Type == SupportConditionType.Free) return;
            // The fields are written directly, not through the setters, so the group raises one
            // event rather than three.
            _weakAxisDeflectionSupport = new SupportCondition(isFixed);
            _strongAxisDeflectionSupport = new SupportCondition(isFixed);
            _torsionSupport = new SupportCondition(isFixed);
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        public void SetRotationSupports(bool isFixed)
        {
            if (isFixed
                && WeakAxisRotationSupport.Type == SupportConditionType.Fixed
                && StrongAxisRotationSupport.Type == SupportConditionType.Fixed) return;
            else if (!isFixed
                && WeakAxisRotationSupport.Type == SupportConditionType.Free
                && StrongAxisRotationSupport.Type == SupportConditionType.Free) return;
            // The same pattern covers the two rotation conditions; neither group method touches
            // elongation.
            _weakAxisRotationSupport = new SupportCondition(isFixed);
            _strongAxisRotationSupport = new SupportCondition(isFixed);
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);

        }

        internal bool IsActive()
        {
            // False only when all six are Free; a Fixed or Spring condition anywhere makes the
            // support active, such as a spring on elongation alone.
            if (ElongationSupport.Type == SupportConditionType.Free
                && WeakAxisDeflectionSupport.Type == SupportConditionType.Free
                && StrongAxisDeflectionSupport.Type == SupportConditionType.Free
                && WeakAxisRotationSupport.Type == SupportConditionType.Free
                && StrongAxisRotationSupport.Type == SupportConditionType.Free
                && TorsionSupport.Type == SupportConditionType.Free)
                return false;
            else
                return true;
        }
    }
}
