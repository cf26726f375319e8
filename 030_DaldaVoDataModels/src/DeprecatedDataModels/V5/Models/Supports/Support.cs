/*
 * Describes one support at a location along the member. It holds six support conditions
 * (elongation, deflection and rotation about each axis, and torsion) plus an optional comment, and
 * each change raises PropertiesChangedEvent. Every condition starts as its own free
 * SupportCondition instance. SetDeflectionSupports and SetRotationSupports switch a group of
 * conditions to fixed or free together with one event. IsActive reports whether the support
 * restrains anything at all.
 */
using System;

namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Models.Supports
{
    internal class Support : IPropertyChanged
    {
        private double _location;
        /// <summary>
        /// Each field gets a separate free instance. Conditions expose no setters, so a change
        /// always means assigning a new instance.
        /// </summary>
        private SupportCondition _elongationSupport = new(false);
        private SupportCondition _weakAxisDeflectionSupport = new(false);
        private SupportCondition _strongAxisDeflectionSupport = new(false);
        private SupportCondition _weakAxisRotationSupport = new(false);
        private SupportCondition _strongAxisRotationSupport = new(false);
        private SupportCondition _torsionSupport = new(false);
        private string? _comment;

        public Support()
        {
        }

        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        public double Location
        {
            get
            {
                return _location;
            }
            set
            {
                if (value == Location) return;
                // Rejects NaN and both infinities but accepts double.MinValue itself. The equality
                // check comes first, so assigning the current value returns without validating or
                // raising.
                if (double.IsNaN(value) || value < double.MinValue || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(Location), $"'{value}' is not a valid input for {nameof(Location)}");
                _location = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// This and the other condition setters compare by reference. Assigning a new free
        /// condition over an existing free one still stores it and raises the event.
        /// </summary>
        public SupportCondition ElongationSupport
        {
            get
            {
                return _elongationSupport;
            }
            set
            {
                if (ReferenceEquals(_elongationSupport, value)) return;     //No change, same reference.
                _elongationSupport = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public SupportCondition WeakAxisDeflectionSupport
        {
            get
            {
                return _weakAxisDeflectionSupport;
            }
            set
            {
                if (ReferenceEquals(_weakAxisDeflectionSupport, value)) return;     //No change, same reference.
                _weakAxisDeflectionSupport = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public SupportCondition StrongAxisDeflectionSupport
        {
            get
            {
                return _strongAxisDeflectionSupport;
            }
            set
            {
                if (ReferenceEquals(_strongAxisDeflectionSupport, value)) return;     //No change, same reference.
                _strongAxisDeflectionSupport = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public SupportCondition WeakAxisRotationSupport
        {
            get
            {
                return _weakAxisRotationSupport;
            }
            set
            {
                if (ReferenceEquals(_weakAxisRotationSupport, value)) return;     //No change, same reference.
                _weakAxisRotationSupport = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public SupportCondition StrongAxisRotationSupport
        {
            get
            {
                return _strongAxisRotationSupport;
            }
            set
            {
                if (ReferenceEquals(_strongAxisRotationSupport, value)) return;     //No change, same reference.
                _strongAxisRotationSupport = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public SupportCondition TorsionSupport
        {
            get
            {
                return _torsionSupport;
            }
            set
            {
                if (ReferenceEquals(_torsionSupport, value)) return;     //No change, same reference.
                _torsionSupport = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public string? Comment
        {
            get
            {
                return _comment;
            }
            set
            {
                if (value == _comment) return;  //Same at both null, same contents or different by reference
                _comment = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Sets weak-axis deflection, strong-axis deflection and torsion as one group. Elongation
        /// and both rotations are left alone.
        /// </summary>
        public void SetDeflectionSupports(bool isFixed)
        {
            // Returns early only when all three already have the requested type. A Spring
            // condition matches neither check: fixed, fixed and spring with isFixed true are all
            // replaced by new fixed conditions.
            if (isFixed && WeakAxisDeflectionSupport.Type == Enums.SupportConditionType.Fixed && StrongAxisDeflectionSupport.Type == Enums.SupportConditionType.Fixed && TorsionSupport.Type == Enums.SupportConditionType.Fixed) return;
            if (!isFixed && WeakAxisDeflectionSupport.Type == Enums.SupportConditionType.Free && StrongAxisDeflectionSupport.Type == Enums.SupportConditionType.Free && TorsionSupport.Type == Enums.SupportConditionType.Free) return;
            // Writing the fields directly bypasses the property setters, so the group change
            // raises one event instead of three.
            _weakAxisDeflectionSupport = new SupportCondition(isFixed);
            _strongAxisDeflectionSupport = new SupportCondition(isFixed);
            _torsionSupport = new SupportCondition(isFixed);
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Follows the same pattern for the two rotation conditions only, with one event for both.
        /// </summary>
        public void SetRotationSupports(bool isFixed)
        {
            if (isFixed && WeakAxisRotationSupport.Type == Enums.SupportConditionType.Fixed && StrongAxisRotationSupport.Type == Enums.SupportConditionType.Fixed) return;
            if (!isFixed && WeakAxisRotationSupport.Type == Enums.SupportConditionType.Free && StrongAxisRotationSupport.Type == Enums.SupportConditionType.Free) return;
            _weakAxisRotationSupport = new SupportCondition(isFixed);
            _strongAxisRotationSupport = new SupportCondition(isFixed);
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Returns false only when all six conditions are Free. Any Fixed or Spring condition makes
        /// the support active, for instance a spring torsion support on its own. The collection's
        /// IsActive builds on this check.
        /// </summary>
        internal bool IsActive()
        {
            if (ElongationSupport.Type == Enums.SupportConditionType.Free && WeakAxisDeflectionSupport.Type == Enums.SupportConditionType.Free && StrongAxisDeflectionSupport.Type == Enums.SupportConditionType.Free && WeakAxisRotationSupport.Type == Enums.SupportConditionType.Free && StrongAxisRotationSupport.Type == Enums.SupportConditionType.Free && TorsionSupport.Type == Enums.SupportConditionType.Free) return false;
            return true;
        }
    }
}
