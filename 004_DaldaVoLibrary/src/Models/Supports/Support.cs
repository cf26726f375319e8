/*
 * Describes one support at a location: six support conditions (elongation, weak- and strong-axis
 * deflection, weak- and strong-axis rotation, torsion) and an optional comment. Each setter
 * ignores an unchanged value and otherwise raises PropertiesChangedEvent, which a containing
 * PropertyChangedCollection passes on. SetDeflectionSupports and SetRotationSupports replace a
 * whole group of conditions with one event, instead of one event per property.
 */
using DaldaVo.Library.Models.Enums;
using System;

namespace DaldaVo.Library.Models.Supports
{
    public class Support : IPropertyChanged
    {
        private double _location;
        private string? _comment;

        /// <summary>
        /// These defaults match what SetDeflectionSupports(true) and SetRotationSupports(false)
        /// produce: deflections and torsion Fixed, elongation and rotations Free.
        /// </summary>
        private SupportCondition _elongationSupport =  new(false);
        private SupportCondition _weakAxisDeflectionSupport = new(true);
        private SupportCondition _strongAxisDeflectionSupport = new(true);
        private SupportCondition _weakAxisRotationSupport = new(false);
        private SupportCondition _strongAxisRotationSupport = new(false);
        private SupportCondition _torsionSupport =  new(true);

        public Support()
        {
        }

        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        public double Location 
        { 
            get => _location;
            set
            {
                if (Location == value)
                    return;
                // Unlike DataPoint, double.MinValue itself is allowed; NaN, negative infinity,
                // double.MaxValue and positive infinity throw.
                if (double.IsNaN(value) || value < double.MinValue || value >= double.MaxValue)
                    throw new ArgumentOutOfRangeException(nameof(Location), $"'{value}' is not a valid input for {nameof(Location)}");
                _location = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public SupportCondition ElongationSupport
        {
            get => _elongationSupport;
            set
            {
                // SupportCondition defines no equality of its own, so this compares references,
                // and a new instance with the same Type still counts as a change.
                if (_elongationSupport == value)
                    return;
                _elongationSupport = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public SupportCondition WeakAxisDeflectionSupport { 
            get => _weakAxisDeflectionSupport;
            set
            {
                if (_weakAxisDeflectionSupport == value)
                    return;
                _weakAxisDeflectionSupport = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public SupportCondition StrongAxisDeflectionSupport
        {
            get => _strongAxisDeflectionSupport;
            set
            {
                if (_strongAxisDeflectionSupport == value)
                    return;
                _strongAxisDeflectionSupport = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public SupportCondition WeakAxisRotationSupport
        {
            get => _weakAxisRotationSupport;
            set
            {
                if (_weakAxisRotationSupport == value)
                    return;
                _weakAxisRotationSupport = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public SupportCondition StrongAxisRotationSupport
        {
            get => _strongAxisRotationSupport;
            set
            {
                if (_strongAxisRotationSupport == value)
                    return;
                _strongAxisRotationSupport = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public SupportCondition TorsionSupport
        {
            get => _torsionSupport;
            set
            {
                if (_torsionSupport == value)
                    return;
                _torsionSupport = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public string? Comment { get => _comment;
            set
            {
                // String equality compares by value, so setting the same text again raises no
                // event.
                if (value == _comment) return;
                _comment = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public void SetDeflectionSupports(bool isFixed)
        {
            // Returns early only when all three conditions already have the requested type; a
            // mixed state, or a SpringSupportCondition whose Type is Spring, is replaced.
            if (isFixed && WeakAxisDeflectionSupport.Type == SupportConditionType.Fixed 
                && StrongAxisDeflectionSupport.Type == SupportConditionType.Fixed
                && TorsionSupport.Type == SupportConditionType.Fixed)
                return;
            if (!isFixed && WeakAxisDeflectionSupport.Type == SupportConditionType.Free
                && StrongAxisDeflectionSupport.Type == SupportConditionType.Free
                && TorsionSupport.Type == SupportConditionType.Free)
                return;
            // Writes the fields directly instead of using the setters, so there is one event
            // instead of three.
            _weakAxisDeflectionSupport = new SupportCondition(isFixed);
            _strongAxisDeflectionSupport = new SupportCondition(isFixed);
            _torsionSupport = new SupportCondition(isFixed);
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        public void SetRotationSupports(bool isFixed)
        {
            // Same early-return rule as SetDeflectionSupports, applied only to the two rotation
            // conditions.
            if (isFixed && WeakAxisRotationSupport.Type == SupportConditionType.Fixed
                && StrongAxisRotationSupport.Type == SupportConditionType.Fixed)
                return;
            if (!isFixed && WeakAxisRotationSupport.Type == SupportConditionType.Free
                && StrongAxisRotationSupport.Type == SupportConditionType.Free)
                return;
            // Fields are written directly so the group change raises a single event.
            _weakAxisRotationSupport = new SupportCondition(isFixed);
            _strongAxisRotationSupport = new SupportCondition(isFixed);
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// SupportCollection.IsActive checks this first; as written it reports every support as
        /// active.
        /// </summary>
        internal bool IsActive()
        {
            return true;
        }
    }

}
