/*
 * Holds the inputs for a rectangular column section in the desktop UI: height and width, cover,
 * stirrup size, spacing, standard and steel class, material names, dg, and three reinforcement
 * groups for the top and bottom faces, the sides and the corners. The constructor assigns through
 * validating setters in order, so the first bad value stops construction with an exception.
 * Through IConcreteViewModel the three groups are handed out together as one list.
 */
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Services;
using System;
using System.Collections.Generic;

namespace BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels
{
    public class ColumnConcreteViewModel : IConcreteViewModel
    {
        /// <summary>
        /// The reinforcement groups are stored as given, and the stirrup standard and steel class
        /// are plain enum values, so none of these is range- or null-checked here.
        /// </summary>
        public ColumnConcreteViewModel(double height, double width, double cover, double stirrupSize, double stirrupSpacing,
                                        ReinforcementGroupViewModel reinforcementTopBottomList, ReinforcementGroupViewModel reinforcementSidesList,
                                        ReinforcementGroupViewModel reinforcementCornersList,
                                        bool useStirrups, string stirrupName, double dg, string longitudinalReinforcementName,
                                        BelveZa.Concrete.Library.Enums.ReinforcementStandard stirrupStandard, BelveZa.Concrete.Library.Enums.ReinforcingSteelClass stirrupSteelClass)
        {
            Height = height;
            Width = width;
            Cover = cover;
            StirrupSize = stirrupSize;
            StirrupSpacing = stirrupSpacing;
            UseStirrups = useStirrups;
            // The ?? check fires before the setter and reports the constructor's parameter name;
            // the setter's own null check covers later internal assignments.
            StirrupName = stirrupName ?? throw new ArgumentNullException(nameof(stirrupName));
            this.dg = dg;

            // Also checked up front, so a null name fails with the parameter name before any
            // reinforcement group is stored.
            LongitudinalReinforcementName = longitudinalReinforcementName ?? throw new ArgumentNullException(nameof(longitudinalReinforcementName));
            ReinforcementTopBottom = reinforcementTopBottomList;
            ReinforcementSides = reinforcementSidesList;
            ReinforcementCorners = reinforcementCornersList;

            StirrupStandard = stirrupStandard;
            StirrupSteelClass = stirrupSteelClass;
        }
        // Parameter
        private double _height;
        public double Height
        {
            get => _height;
            internal set
            {
                // Rejects NaN, zero, negatives and values at or above double.MaxValue, which
                // covers positive infinity. The setter is internal, so only this assembly can
                // change the height after construction.
                if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentException($"{value} is not a valid input", nameof(Height));
                _height = value;
            }
        }
        private double _width;
        public double Width
        {
            get => _width;
            internal set
            {
                _width = value;
            }
        }

        private double _cover;
        public double Cover
        {
            get => _cover;
            internal set
            {
                // Same positive, finite rule as Height; the cover is not checked against the
                // section size.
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
        /// Public auto-properties, so any code can change the stirrup standard and class after
        /// construction without validation.
        /// </summary>
        public BelveZa.Concrete.Library.Enums.ReinforcementStandard StirrupStandard { get; set; }
        public BelveZa.Concrete.Library.Enums.ReinforcingSteelClass StirrupSteelClass { get; set; }
        private string _stirrupName;
        public string StirrupName
        {
            get => _stirrupName;
            internal set
            {
                if (value == null) throw new ArgumentNullException(nameof(StirrupName));
                _stirrupName = value;
            }
        }
        /// <summary>
        /// Only recorded; stirrup size and spacing are still validated and kept whether or not
        /// stirrups are used.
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
        /// Get-only, so each group object is fixed at construction; its own bar count and size stay
        /// editable through the group's bindings.
        /// </summary>
        public ReinforcementGroupViewModel ReinforcementTopBottom { get; }
        public ReinforcementGroupViewModel ReinforcementSides { get; }
        public ReinforcementGroupViewModel ReinforcementCorners { get; }

        // Logic
        private double _dg;
        /// <summary>
        /// Public setter, unlike the geometry, but with the same positive, finite check.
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
        /// Each call returns a new list in the fixed order top/bottom, sides, corners; callers that
        /// index into it depend on that order.
        /// </summary>
        List<IReinforcementViewModel> IConcreteViewModel.GetAllReinforcementViewModels()
        {
            return new List<IReinforcementViewModel>() { ReinforcementTopBottom, ReinforcementSides, ReinforcementCorners };
        }
    }
}
