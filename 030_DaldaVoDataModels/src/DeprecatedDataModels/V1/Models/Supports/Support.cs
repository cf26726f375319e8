/*
 * Describes one support at a position along the member. It has six independent conditions
 * (elongation, deflection about each axis, rotation about each axis, and torsion) plus a free-text
 * comment. Setters and the two group helpers raise one change event when something changes. The
 * helpers set either the deflection-plus-torsion group or the rotation group to fixed or free in
 * one step, and IsActive reports whether any condition restrains anything.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V1.Enums;

namespace DaldaVo.DataModels.DeprecatedDataModels.V1.Models.Supports
{
    internal class Support : IPropertyChanged
    {
        #region Fields

        private double _location;
        /// <summary>
        /// Left null until a comment is assigned.
        /// </summary>
        private string _comment;
        /// <summary>
        /// Every condition starts as its own Free instance, so a new support restrains nothing and
        /// IsActive returns false.
        /// </summary>
        private SupportCondition _elongationSupport = new(false);
        private SupportCondition _weakAxisDeflectionSupport = new(false);
        private SupportCondition _strongAxisDeflectionSupport = new(false);
        private SupportCondition _weakAxisRotationSupport = new(false);
        private SupportCondition _strongAxisRotationSupport = new(false);
        private SupportCondition _torsionSupport = new(false);

        #endregion

        #region Events
        public event EventHandler<EventArgs> PropertiesChangedEvent;

        #endregion

        #region Properties
        public double Location
        {
            get { return _location; }
            set
            {
                if (value == Location) return;
                // NaN and values at or above double.MaxValue throw. Assigning the current location
                // returns first, without any check.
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
                // SupportCondition defines no equality of its own, so this is a reference
                // comparison. Assigning a new instance of the same type still raises an event, and
                // null is accepted.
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

        public string Comment
        {
            get { return _comment; }
            set
            {
                if (value == _comment) return;
                _comment = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets weak-axis deflection, strong-axis deflection and torsion together. It returns early
        /// only when all three already match the requested fixed or free state. Otherwise all three
        /// get fresh instances, including any that already matched or were springs. For example,
        /// asking for fixed when both deflections are fixed and torsion is free replaces all three
        /// and raises one event.
        /// </summary>
        internal void SetDeflectionSupports(bool isFixed)
        {
            if (isFixed && WeakAxisDeflectionSupport.Type == SupportConditionType.Fixed && StrongAxisDeflectionSupport.Type == SupportConditionType.Fixed && TorsionSupport.Type == SupportConditionType.Fixed)
            {
                return;
            }
            if (!isFixed && WeakAxisDeflectionSupport.Type == SupportConditionType.Free && StrongAxisDeflectionSupport.Type == SupportConditionType.Free && TorsionSupport.Type == SupportConditionType.Free)
            {
                return;
            }
            // The fields are written directly so the three changes raise one event instead of
            // three.
            _weakAxisDeflectionSupport = new SupportCondition(isFixed);
            _strongAxisDeflectionSupport = new SupportCondition(isFixed);
            _torsionSupport = new SupportCondition(isFixed);

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Follows the same pattern for the two rotation conditions. A spring in either one is
        /// replaced, since a spring matches neither Fixed nor Free.
        /// </summary>
        internal void SetRotationSupports(bool isFixed)
        {
            if (isFixed && WeakAxisRotationSupport.Type == SupportConditionType.Fixed && StrongAxisRotationSupport.Type == SupportConditionType.Fixed)
            {
                return;
            }
            if (!isFixed && WeakAxisRotationSupport.Type == SupportConditionType.Free && StrongAxisRotationSupport.Type == SupportConditionType.Free)
            {
                return;
            }

            _weakAxisRotationSupport = new SupportCondition(isFixed);
            _strongAxisRotationSupport = new SupportCondition(isFixed);

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Returns false only when all six conditions are Free. A spring or fixed condition in any
        /// one of them makes the support active.
        /// </summary>
        internal bool IsActive()
        {
            if (
                ElongationSupport.Type == SupportConditionType.Free &&
                WeakAxisDeflectionSupport.Type == SupportConditionType.Free &&
                StrongAxisDeflectionSupport.Type == SupportConditionType.Free &&
                WeakAxisRotationSupport.Type == SupportConditionType.Free &&
                StrongAxisRotationSupport.Type == SupportConditionType.Free &&
                TorsionSupport.Type == SupportConditionType.Free)
            {
                return false;
            }
            else return true;
        }

        #endregion
    }
}
