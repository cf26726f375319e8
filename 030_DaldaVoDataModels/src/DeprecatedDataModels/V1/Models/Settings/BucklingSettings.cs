/*
 * Holds the restraint and load-position options for a buckling check and raises one change event
 * for each setter call that actually changes a value. It also works out from these options whether
 * weak-axis deflection counts as restrained.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V1.Enums;

namespace DaldaVo.DataModels.DeprecatedDataModels.V1.Models.Settings
{
    internal class BucklingSettings
    {
        #region Fields

        /// <summary>
        /// Defaults: weak axis Free, strong axis and twist unrestrained, load applied at Top.
        /// </summary>
        private WeakAxisRestraint _weakAxisRestrained = WeakAxisRestraint.Free;
        private bool _strongAxisRestrained = false;
        private bool _twistRestrained = false;
        private LoadAttackPoint _loadAttackPoint = LoadAttackPoint.Top;

        #endregion

        #region Constructors
        public BucklingSettings()
        {

        }
        #endregion

        #region Events
        public event EventHandler<EventArgs> PropertiesChangedEvent;

        #endregion

        #region Properties
        public WeakAxisRestraint WeakAxisRestrained
        {
            get { return _weakAxisRestrained; }
            set
            {
                // Comparing against the current value first stops repeated assignments from
                // raising events.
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

        public LoadAttackPoint LoadAttackPoint
        {
            get { return _loadAttackPoint; }
            set
            {
                if (value == LoadAttackPoint) return;
                _loadAttackPoint = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }



        #endregion

        /// <summary>
        /// Returns true when the weak axis is set to Restraint. It also returns true when the weak
        /// axis is any value other than Free and twist is restrained. A Free weak axis always gives
        /// false, whatever the twist setting.
        /// </summary>
        internal bool RestrainedAgainstWeakAxisDeflection()
        {
            if (WeakAxisRestrained == WeakAxisRestraint.Restraint) return true;
            else if (WeakAxisRestrained != WeakAxisRestraint.Free && TwistRestrained) return true;
            else return false;
        }
    }
}
