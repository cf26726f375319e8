/*
 * Holds buckling restraint and load attack point choices, which default to free, unrestrained and
 * top. Each setter raises PropertiesChangedEvent only when the new value differs from the current
 * one.
 */
using System;

namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Settings
{
	internal class BucklingSettings
	{
		private Enums.WeakAxisRestraint _weakAxisRestrained = Enums.WeakAxisRestraint.Free;
		private bool _strongAxisRestrained = false;
		/// <summary>
		/// RestrainedAgainstWeakAxisDeflection reads this value, so changing it can change that
		/// result without any weak-axis setter being called.
		/// </summary>
		private bool _twistRestrained = false;
		private Enums.LoadAttackPoint _strongAxisloadAttackPoint = Enums.LoadAttackPoint.Top;
		private Enums.LoadAttackPoint _weakAxisLoadAttackPoint = Enums.LoadAttackPoint.Top;

		public BucklingSettings()
		{
		}

		public event EventHandler<EventArgs>? PropertiesChangedEvent;

		public Enums.WeakAxisRestraint WeakAxisRestrained
		{
			get => _weakAxisRestrained;

			set
			{
				if (value == WeakAxisRestrained) { return; }
				_weakAxisRestrained = value;
				PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
			}
		}
		public bool StrongAxisRestrained
		{
			get => _strongAxisRestrained;

			set
			{
				if (value == StrongAxisRestrained) { return; }
				_strongAxisRestrained = value;
				PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
			}
		}
		public bool TwistRestrained
		{
			get => _twistRestrained;

			set
			{
				if (value == TwistRestrained) { return; }
				_twistRestrained = value;
				PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
			}
		}
		public Enums.LoadAttackPoint StrongAxisLoadAttackPoint
		{
			get => _strongAxisloadAttackPoint;

			set
			{
				if (value == StrongAxisLoadAttackPoint) { return; }
				_strongAxisloadAttackPoint = value;
				PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
			}
		}
		public Enums.LoadAttackPoint WeakAxisLoadAttackPoint
		{
			get => _weakAxisLoadAttackPoint;

			set
			{
				if (value == WeakAxisLoadAttackPoint) { return; }
				_weakAxisLoadAttackPoint = value;
				PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Weak-axis deflection counts as restrained when the weak axis is set to Restraint, or
		/// when it is set to any value other than Free and twist is also restrained. Free always
		/// yields false, so TwistRestrained true with WeakAxisRestrained Free gives false.
		/// </summary>
		public bool RestrainedAgainstWeakAxisDeflection()
		{
			if (WeakAxisRestrained == Enums.WeakAxisRestraint.Restraint) { return true; }
			if (WeakAxisRestrained != Enums.WeakAxisRestraint.Free && TwistRestrained) { return true; }
			return false;
		}
	}
}
