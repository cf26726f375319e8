/*
 * Describes one support at a location along the member through six independent condition objects,
 * all free by default, plus an optional comment. Each setter raises PropertiesChangedEvent only
 * when the value changes, and the two bulk setters replace a group of conditions with a single
 * event. IsActive reports whether any condition restrains anything, which SupportCollection uses
 * to decide which supports count.
 */
using System;

namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Supports
{
	internal class Support : IPropertyChanged
	{
		private double _location;
		private string? _comment;
		private SupportCondition _elongationSupport = new SupportCondition(false);
		private SupportCondition _weakAxisDeflectionSupport = new SupportCondition(false);
		private SupportCondition _strongAxisDeflectionSupport = new SupportCondition(false);
		private SupportCondition _weakAxisRotationSupport = new SupportCondition(false);
		private SupportCondition _strongAxisRotationSupport = new SupportCondition(false);
		private SupportCondition _torsionSupport = new SupportCondition(false);

		public Support()
		{
		}

		public event EventHandler<EventArgs>? PropertiesChangedEvent;

		public double Location
		{
			get => _location;

			set
			{
				if (value == Location) { return; }
				// Rejects NaN, both infinities and double.MaxValue, while double.MinValue itself
				// is accepted.
				if (double.IsNaN(value) || value < double.MinValue || value >= double.MaxValue)
				{
					throw new ArgumentOutOfRangeException(nameof(Location), $"'{value}' is not a valid input for {nameof(Location)}");
				}
				_location = value;
				PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
			}
		}
		public SupportCondition ElongationSupport
		{
			get => _elongationSupport;

			set
			{
				// SupportCondition does not overload ==, so this compares references: assigning a
				// new instance with the same Type still replaces the field and raises the event.
				// The other condition setters behave the same way.
				if (_elongationSupport == value) { return; }
				_elongationSupport = value;
				PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
			}
		}
		public SupportCondition WeakAxisDeflectionSupport
		{
			get => _weakAxisDeflectionSupport;

			set
			{
				if (_weakAxisDeflectionSupport == value) { return; }
				_weakAxisDeflectionSupport = value;
				PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
			}
		}
		public SupportCondition StrongAxisDeflectionSupport
		{
			get => _strongAxisDeflectionSupport;

			set
			{
				if (_strongAxisDeflectionSupport == value) { return; }
				_strongAxisDeflectionSupport = value;
				PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
			}
		}
		public SupportCondition WeakAxisRotationSupport
		{
			get => _weakAxisRotationSupport;

			set
			{
				if (_weakAxisRotationSupport == value) { return; }
				_weakAxisRotationSupport = value;
				PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
			}
		}
		public SupportCondition StrongAxisRotationSupport
		{
			get => _strongAxisRotationSupport;

			set
			{
				if (_strongAxisRotationSupport == value) { return; }
				_strongAxisRotationSupport = value;
				PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
			}
		}
		public SupportCondition TorsionSupport
		{
			get => _torsionSupport;

			set
			{
				if (_torsionSupport == value) { return; }
				_torsionSupport = value;
				PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
			}
		}
		public string? Comment
		{
			get => _comment;

			set
			{
				if (value == _comment) { return; }
				_comment = value;
				PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Sets weak and strong axis deflection and torsion together; elongation and the rotations
		/// are left as they are.
		/// </summary>
		public void SetDeflectionSupports(bool isFixed)
		{
			// The early returns compare Type, so if any of the three is Spring, or they are mixed,
			// all three are replaced by plain Fixed or Free conditions.
			if (isFixed && WeakAxisDeflectionSupport.Type == Enums.SupportConditionType.Fixed && StrongAxisDeflectionSupport.Type == Enums.SupportConditionType.Fixed && TorsionSupport.Type == Enums.SupportConditionType.Fixed)
			{ return; }
			if (!isFixed && WeakAxisDeflectionSupport.Type == Enums.SupportConditionType.Free && StrongAxisDeflectionSupport.Type == Enums.SupportConditionType.Free && TorsionSupport.Type == Enums.SupportConditionType.Free) { return; }

			// The fields are written directly instead of through the setters so that three changes
			// raise one event, not three.
			_weakAxisDeflectionSupport = new SupportCondition(isFixed);
			_strongAxisDeflectionSupport = new SupportCondition(isFixed);
			_torsionSupport = new SupportCondition(isFixed);
			PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
		}

		public void SetRotationSupports(bool isFixed)
		{
			if (isFixed && WeakAxisRotationSupport.Type == Enums.SupportConditionType.Fixed && StrongAxisRotationSupport.Type == Enums.SupportConditionType.Fixed) { return; }
			if (!isFixed && WeakAxisRotationSupport.Type == Enums.SupportConditionType.Free && StrongAxisRotationSupport.Type == Enums.SupportConditionType.Free) { return; }

			// Both rotation conditions get fresh instances and, as in SetDeflectionSupports, a
			// single event is raised.
			_weakAxisRotationSupport = new SupportCondition(isFixed);
			_strongAxisRotationSupport = new SupportCondition(isFixed);
			PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
		}

		internal bool IsActive()
		{
			// A support is inactive only when all six conditions are Free; any Fixed or Spring
			// condition, for example a spring on torsion alone, makes it active.
			if (ElongationSupport.Type == Enums.SupportConditionType.Free && WeakAxisDeflectionSupport.Type == Enums.SupportConditionType.Free && StrongAxisDeflectionSupport.Type == Enums.SupportConditionType.Free && WeakAxisRotationSupport.Type == Enums.SupportConditionType.Free && StrongAxisRotationSupport.Type == Enums.SupportConditionType.Free && TorsionSupport.Type == Enums.SupportConditionType.Free)
			{
				return false;
			}
			return true;
		}
	}
}
