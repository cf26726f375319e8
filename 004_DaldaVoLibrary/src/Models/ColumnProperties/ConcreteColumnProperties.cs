/*
 * Base settings for concrete members that hold a stirrups object, a longitudinal reinforcement and
 * a concrete strength class. Changes inside the stirrups and the reinforcement are forwarded to
 * this object's own InvokePropertyChanged. The constructor picks the default reinforcement
 * material for both stirrups and longitudinal bars from DesignCode.DefaultDesignCode, and sets C30
 * as the strength class. Each setter returns early when the new value equals the current one.
 * Otherwise it moves the change handler from the old object to the new one and then calls
 * InvokePropertyChanged once. The reinforcement and strength class getters throw while unset, and
 * their setters throw when given null in place of a held value; stirrups may be null.
 */
using DaldaVo.Library.Models.Enums;
using DaldaVo.Library.Models.Materials.Concrete;
using System;

namespace DaldaVo.Library.Models.ColumnProperties
{
    /// <summary>
    /// <see cref="ColumnProperties"/> for concrete columns.
    /// </summary>
    [Serializable]
    public abstract class ConcreteColumnProperties : ColumnProperties
    {
        /// <summary>
        /// Initializes a new instance of <see cref="ConcreteColumnProperties"/> with default values.
        /// </summary>
        public ConcreteColumnProperties()
        {
            // The stirrups field is set directly instead of through the Stirrups property, so the
            // constructor raises no change event for it; it subscribes to its changes below.
            _stirrups = new Stirrups();
            // Any design code other than the two named ones falls through to the K material in the
            // last branch.
            if (DesignCode.DefaultDesignCode == DesignCode.EurocodeDKNA)
            {
                this._stirrups.Material = StandardReinforcement.Y;
                // Assigned through the property so that its setter attaches the change handler;
                // the stirrups are attached explicitly further down.
                LongitudinalReinforcement = StandardReinforcement.Y;
            }
            else if (DesignCode.DefaultDesignCode == DesignCode.EurocodeSSNA)
            {
                this._stirrups.Material = StandardReinforcement.K500C;
                LongitudinalReinforcement = StandardReinforcement.K500C;
            }
            else
            {
                this._stirrups.Material = StandardReinforcement.K;
                LongitudinalReinforcement = StandardReinforcement.K;
            }

            // Only from this point on are changes inside the stirrups forwarded to
            // InvokePropertyChanged.
            _stirrups.PropertiesChangedEvent += InvokePropertyChanged;

            // Set through the setter, which calls InvokePropertyChanged; no handler is attached to
            // the strength class itself.
            ConcreteStrengthClass = new StandardConcreteStrengthClass("C30");
        }

        private Stirrups _stirrups;

        /// <summary>
        /// Gets or sets the stirrups properties.
        /// </summary>
        public Stirrups Stirrups
        {
            get
            {
                return _stirrups;
            }

            set
            {
                // An equal value counts as no change: nothing is detached and no event is raised.
                if (value == Stirrups)
                {
                    return;
                }

                if (_stirrups != null)
                {
                    _stirrups.PropertiesChangedEvent -= InvokePropertyChanged;
                }

                if (value != null)
                {
                    // Removing the handler from the incoming object first keeps it from being
                    // attached twice; a double subscription would make one change in the stirrups
                    // fire two notifications.
                    value.PropertiesChangedEvent -= InvokePropertyChanged;
                }

                _stirrups = value;

                // Null is accepted and leaves nothing to listen to, but the replacement is still
                // reported below.
                if (_stirrups != null)
                {
                    _stirrups.PropertiesChangedEvent += InvokePropertyChanged;
                }

                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        private Reinforcement? _longitudinalReinforcement;

        /// <summary>
        /// Gets or sets the longitudinal reinforcement properties.
        /// </summary>
        public Reinforcement LongitudinalReinforcement
        {
            get
            {
                // Throws instead of returning null when nothing has been assigned.
                if (_longitudinalReinforcement == null)
                {
                    throw new NullReferenceException("LongitudinalReinforcement is not set");
                }

                return _longitudinalReinforcement;
            }

            set
            {
                // Checked before the null test, so only a null that replaces a held value reaches
                // the throw below.
                if (value == _longitudinalReinforcement)
                {
                    return;
                }

                if (value == null)
                {
                    throw new ArgumentNullException(nameof(LongitudinalReinforcement));
                }

                if (_longitudinalReinforcement != null)
                {
                    _longitudinalReinforcement.PropertiesChangedEvent -= InvokePropertyChanged;
                }

                // Same double-subscription guard as in the Stirrups setter.
                value.PropertiesChangedEvent -= InvokePropertyChanged;
                _longitudinalReinforcement = value;
                _longitudinalReinforcement.PropertiesChangedEvent += InvokePropertyChanged;
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }

        private ConcreteStrengthClass? _concreteStrengthClass;

        /// <summary>
        /// Gets or sets the strength class type of the concrete.
        /// </summary>
        public ConcreteStrengthClass ConcreteStrengthClass
        {
            get
            {
                if (_concreteStrengthClass == null)
                {
                    throw new NullReferenceException("ConcreteStrengthClass is not set");
                }

                return _concreteStrengthClass;
            }

            set
            {
                if (value == _concreteStrengthClass)
                {
                    return;
                }

                // Unlike the reinforcement, the strength class is stored without attaching a
                // handler, so edits made inside it are not forwarded.
                _concreteStrengthClass = value ?? throw new ArgumentNullException(nameof(ConcreteStrengthClass));
                InvokePropertyChanged(this, EventArgs.Empty);
            }
        }
    }
}
