/*
 * Editable view model for a row of bars given by count n, bar size and a cover c that is either
 * entered or left on Auto; DirectionalReinforcementViewModel builds on it. Bound text properties
 * parse the input, convert lengths with GetSIValue and store them through validating setters,
 * keeping the previous value when parsing or validation fails. GetRebarLayerDescription turns the
 * row into a count-material-size label.
 */
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.DesktopUI.Library.Extensions;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Services;
using GarveZa.Library.Units.Extensions;
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;

namespace BelveZa.Concrete.DesktopUI.Library.Models
{
    public class ReinforcementViewModel : IReinforcementViewModel
    {
        public bool cAuto { get; set; } = true;

        #region Constructors
        /// <summary>
        /// Defaults to two bars of size 0.012 with cover 0.05 on Auto.
        /// </summary>
        public ReinforcementViewModel() : this(2, 0.012, 0.05, true)
        {
        }
        /// <summary>
        /// n, c and Size are validated in that order, so a zero count, negative cover or
        /// non-positive size throws out of the constructor.
        /// </summary>
        public ReinforcementViewModel(int n, double size, double c, bool cAuto)
        {
            this.n = n;
            this.c = c;
            this.cAuto = cAuto;
            Size = size;
        }
        #endregion Constructors

        public event PropertyChangedEventHandler? PropertyChanged;

        // Binding
        public string nValue
        {
            get
            {
                return n.ToString();
            }
            set
            {
                // A non-integer entry is ignored. A zero or negative count throws in the setter
                // and is caught, leaving n and the binding unchanged.
                if (int.TryParse(value, out int result3))
                {
                    try
                    {
                        n = result3;
                        OnPropertyChanged(nameof(nValue));
                    }
                    catch (Exception) { }
                }
            }
        }

        public string SizeValue
        {
            get
            {
                return UnitService.GeometryConverter.GetDisplayString(Size);
            }
            set
            {
                if (value.TryParseToDouble(out double result5))
                {
                    try
                    {
                        // A non-positive size after GetSIValue is dropped in the same way.
                        Size = UnitService.GeometryConverter.GetSIValue(result5);
                        OnPropertyChanged(nameof(SizeValue));
                    }
                    catch (Exception) { }
                }
            }
        }

        public string cValue
        {
            get
            {
                if (cAuto)
                {
                    return $"Auto";
                }
                else
                {
                    return UnitService.GeometryConverter.GetDisplayString(c);
                }
            }
            set
            {
                // A parsed value sets c and turns Auto off, while any text TryParseToDouble
                // rejects turns Auto on and keeps c. If c rejects a negative value, cAuto is not
                // touched.
                if (value.TryParseToDouble(out double result2))
                {
                    try
                    {
                        c = UnitService.GeometryConverter.GetSIValue(result2);
                        cAuto = false;
                    }
                    catch (Exception) { }
                }
                else
                {
                    cAuto = true;
                }
                // Raised whether or not the input parsed, and only for cDisplayValue.
                OnPropertyChanged(nameof(cDisplayValue));
            }
        }
        public string cDisplayValue
        {
            get
            {
                return UnitService.GeometryConverter.GetDisplayString(c);
            }
        }

        public string GetRebarLayerDescription(IConcreteSection concreteBeam)
        {
            // Only the first longitudinal reinforcement of the section supplies the material name;
            // a "Custom" name is then replaced by ϕ.
            string longMaterialDisplayName = concreteBeam.LongitudinalReinforcements.FirstOrDefault().GetLongitudinalMaterialCanvasName();

            if (longMaterialDisplayName == "Custom") {
                longMaterialDisplayName = "ϕ";
            }
            // Example: four bars with a "Custom" material give "4ϕ" followed by the displayed
            // size, with no spaces.
            string rebarDescription = $"{n}{longMaterialDisplayName}{UnitService.GeometryConverter.GetDisplayString(Size)}";
            return rebarDescription;
        }

        // Logic
        private int _n;
        public int n
        {
            get => _n;
            private set
            {
                // At least one bar is required here, whereas ReinforcementGroupViewModel accepts
                // zero.
                if (value <= 0) throw new ArgumentOutOfRangeException("n");
                _n = value;
            }
        }

        private double size;
        public double Size
        {
            get => size;
            private set
            {
                if (value <= 0) throw new ArgumentOutOfRangeException("Size");
                size = value;
            }
        }
        private double _c;
        public double c
        {
            get => _c;
            set
            {
                if (value < 0) throw new ArgumentOutOfRangeException("c");
                _c = value;
            }
        }
        /// <summary>
        /// Protected so that DirectionalReinforcementViewModel can announce its own Reference
        /// changes.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
