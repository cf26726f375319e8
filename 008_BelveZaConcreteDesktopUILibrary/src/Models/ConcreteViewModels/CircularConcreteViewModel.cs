/*
 * Holds the inputs for a circular concrete section in the desktop UI: geometry, stirrup settings,
 * material names and a single longitudinal reinforcement view model. The constructor routes every
 * number through a validating setter, so a built instance only holds positive, finite geometry.
 * Through IConcreteViewModel the section exposes its longitudinal reinforcement as a one-element
 * list.
 */
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Services;
using System;
using System.Collections.Generic;

namespace BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels
{
    public class CircularConcreteViewModel : IConcreteViewModel
    {
        private bool _allowUpdate = false;
        private BelveZa.Concrete.Library.Services.ConcreteSectionServices _concreteSectionServices = new BelveZa.Concrete.Library.Services.ConcreteSectionServices();
        /// <summary>
        /// Each setter validates its value, so an invalid diameter, cover, stirrup size, stirrup
        /// spacing or dg throws from the constructor. Stirrup size and spacing are checked even when
        /// useStirrups is false.
        /// </summary>
        public CircularConcreteViewModel(double diameter, double cover, double stirrupSize, double stirrupSpacing, bool useStirrups, ReinforcementViewModel reinforcement, string stirrupName, double dg, string longitudinalReinforcementName)
        {
            Diameter = diameter;
            Cover = cover;
            StirrupSize = stirrupSize;
            StirrupSpacing = stirrupSpacing;
            UseStirrups = useStirrups;
            LongReinforcement = reinforcement;
            StirrupName = stirrupName;
            this.dg = dg;
            LongitudinalReinforcementName = longitudinalReinforcementName;
        }

        // Parameter
        private double _diameter;
        /// <summary>
        /// Must be positive and finite: NaN, zero, negatives and anything at or above
        /// double.MaxValue (which includes positive infinity) throw ArgumentException. The setter
        /// is internal, so outside this assembly the value is fixed after construction.
        /// </summary>
        public double Diameter
        {
            get => _diameter;
            internal set
            {
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentException($"{value} is not a valid input", nameof(Diameter));
                _diameter = value;
            }
        }

        /// <summary>
        /// Same range rule as Diameter; the cover is not compared with the diameter.
        /// </summary>
        private double _cover;
        public double Cover
        {
            get => _cover;
            internal set
            {
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentException($"{value} is not a valid input", nameof(Cover));
                _cover = value;
            }
        }
        private double _stirrupSize;
        public double StirrupSize
        {
            get => _stirrupSize;
            internal set
            {
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentException($"{value} is not a valid input", nameof(StirrupSize));
                _stirrupSize = value;
            }
        }
        private double _stirrupSpacing;
        public double StirrupSpacing
        {
            get => _stirrupSpacing;
            internal set
            {
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentException($"{value} is not a valid input", nameof(StirrupSpacing));
                _stirrupSpacing = value;
            }
        }
        /// <summary>
        /// Plain flag with no validation; the internal setter limits changes to this assembly.
        /// </summary>
        private bool _useStirrups;
        public bool UseStirrups
        {
            get => _useStirrups;
            internal set
            {
                _useStirrups = value;
            }
        }
        /// <summary>
        /// Assigned once by the constructor from the reinforcement argument and never replaced; no
        /// null check is made.
        /// </summary>
        public ReinforcementViewModel LongReinforcement { get;}

        // Logic
        private double _dg;
        /// <summary>
        /// Unlike the geometry setters this one is public, so dg can be changed after construction,
        /// but it applies the same positive, finite check.
        /// </summary>
        public double dg
        {
            get => _dg;
            set
            {
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
                    throw new ArgumentException($"{value} is not a valid input", nameof(dg));
                _dg = value;
            }
        }
        private string _stirrupName;
        public string StirrupName
        {
            get => _stirrupName;
            internal set
            {
                // Only null is rejected; an empty name is stored.
                if (value == null) throw new ArgumentNullException(nameof(StirrupName));
                _stirrupName = value;
            }
        }
        private string _longitudinalReinforcementName;
        public string LongitudinalReinforcementName
        {
            get => _longitudinalReinforcementName;
            internal set
            {
                if (value == null) throw new ArgumentNullException(nameof(_longitudinalReinforcementName));
                _longitudinalReinforcementName = value;
            }
        }

        /// <summary>
        /// Explicit interface implementation, reachable only through an IConcreteViewModel
        /// reference. Each call builds a new list holding just LongReinforcement, so changes to the
        /// returned list do not affect this section.
        /// </summary>
        List<IReinforcementViewModel> IConcreteViewModel.GetAllReinforcementViewModels()
        {
            return new List<IReinforcementViewModel>() { LongReinforcement };
        }
    }
}
