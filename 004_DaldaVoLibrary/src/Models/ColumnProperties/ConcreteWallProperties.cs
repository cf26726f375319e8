/*
 * Wall variant of the concrete settings that adds a thickness, a cover and two rebar nets, and
 * hides the inherited stirrups. The numeric setters validate their input before comparing it, and
 * they accept zero. The primary net must be present, while the secondary net may be null. For both
 * nets the setter moves the change handler from the old net to the new one and calls
 * InvokePropertyChanged, so edits inside either net surface as changes of the wall.
 */
using DaldaVo.Library.Models.Materials.Concrete;
using System;

namespace DaldaVo.Library.Models.ColumnProperties
{
    /// <summary>
    /// <see cref="ColumnProperties"/> for concrete wall.
    /// </summary>
    [Serializable]
    public class ConcreteWallProperties : ConcreteColumnProperties
    {
        /// <summary>
        /// Initializes a new instance of <see cref="ConcreteWallProperties"/> with default values.
        /// </summary>
        public ConcreteWallProperties() : base()
        {
            // Both nets go through their setters, so each is subscribed and each assignment calls
            // InvokePropertyChanged during construction, after the base constructor has set the
            // reinforcement, stirrups and strength class.
            PrimaryRebarNet = new RebarNet();
            SecondaryRebarNet = new RebarNet();
        }

        /// <summary>
        /// Gets or sets the stirrups properties.
        /// </summary>
        new public Stirrups? Stirrups
        {
            // Through a ConcreteWallProperties reference this yields null, but a reference typed
            // as the base class still reaches the stirrups the base constructor created, since new
            // hides the member rather than overriding it.
            get
            {
                return null;
            }
            set
            {
                // Writes go to the base property and keep its event wiring, even though reading
                // back through this type gives null.
                base.Stirrups = value;
            }
        }

        private double _thickness = 0.2;

        /// <summary>
        /// Gets or sets the thickness of the wall [m].
        /// </summary>
        public double Thickness
        {
            get
            {
                return _thickness;
            }

            set
            {
                // Allowed range is 0 up to below double.MaxValue: for example -0.01 or NaN throws,
                // while 0 is stored and reported.
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue)
                {
                    throw new ArgumentOutOfRangeException(nameof(Thickness), $"'{value}' is not a valid input for {nameof(Thickness)}");
                }

                if (value == Thickness)
                {
                    return;
                }

                _thickness = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        private double _cover = 0.03;

        /// <summary>
        /// Gets or sets the concrete cover. Distance from the outside to the outmost reinforcement layer [m].
        /// </summary>
        public double Cover
        {
            get
            {
                return _cover;
            }

            set
            {
                // Same range as Thickness; the default of 0.03 m stays until a valid value is set.
                if (double.IsNaN(value) || value < 0 || value >= double.MaxValue)
                {
                    throw new ArgumentOutOfRangeException(nameof(Cover), $"'{value}' is not a valid input for {nameof(Cover)}");
                }

                if (value == Cover)
                {
                    return;
                }

                _cover = value;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        RebarNet? _primaryRebarNet;

        /// <summary>
        /// Gets or sets the primary rebar net.
        /// </summary>
        public RebarNet PrimaryRebarNet
        {
            get
            {
                if (_primaryRebarNet == null)
                {
                    // Reached only if the field was never assigned; the constructor assigns it,
                    // and the setter never stores null.
                    throw new NullReferenceException("PrimaryRebarNet is not set");
                }

                return _primaryRebarNet;
            }
            set
            {
                if (value == _primaryRebarNet)
                {
                    return;
                }

                if (value == null)
                {
                    throw new ArgumentNullException(nameof(PrimaryRebarNet));
                }

                if (_primaryRebarNet != null)
                {
                    _primaryRebarNet.PropertiesChangedEvent -= InvokePropertyChanged;
                }

                // Removes any earlier subscription on the incoming net, so each of its changes is
                // forwarded once rather than twice.
                value.PropertiesChangedEvent -= InvokePropertyChanged;
                _primaryRebarNet = value;
                _primaryRebarNet.PropertiesChangedEvent += InvokePropertyChanged;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        RebarNet? _secondaryRebarNet;

        /// <summary>
        /// Gets or sets the secondaryrebar net.
        /// </summary>
        public RebarNet? SecondaryRebarNet
        {
            get
            {
                return _secondaryRebarNet;
            }
            set
            {
                // Compared with the getter result, which is the field itself, so assigning null
                // twice in a row raises only one event.
                if (value == SecondaryRebarNet)
                {
                    return;
                }

                if (_secondaryRebarNet != null)
                {
                    _secondaryRebarNet.PropertiesChangedEvent -= InvokePropertyChanged;
                }

                // A null value clears the secondary net: the old net is detached and nothing new
                // is attached.
                if (value != null)
                {
                    value.PropertiesChangedEvent -= InvokePropertyChanged;
                }

                _secondaryRebarNet = value;

                if (_secondaryRebarNet != null)
                {
                    _secondaryRebarNet.PropertiesChangedEvent += InvokePropertyChanged;
                }

                // Raised both when the net is replaced and when it is cleared.
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }
    }
}
