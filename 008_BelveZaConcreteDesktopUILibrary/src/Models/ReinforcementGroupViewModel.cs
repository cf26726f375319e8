/*
 * Editable view model for a group of longitudinal bars given by count and bar size. Text
 * properties bound to the UI parse the input and push it through private validating setters;
 * failed or rejected input is dropped, so the previous values stay. GetRebarLayerDescription turns
 * the group into a short label using the section's longitudinal material.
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
    public class ReinforcementGroupViewModel : IReinforcementViewModel
    {
        #region Constructors
        /// <summary>
        /// Defaults to two bars of size 0.012.
        /// </summary>
        public ReinforcementGroupViewModel() : this(2, 0.012)
        {
        }
        public ReinforcementGroupViewModel(int n, double size)
        {
            this.n = n;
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
                // Text that does not parse as an int is ignored. A negative count throws in the
                // setter and is swallowed by the catch, so n stays unchanged and no change is
                // announced. Zero bars is accepted.
                if (int.TryParse(value, out int result1))
                {
                    try
                    {
                        n = result1;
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
                if (value.TryParseToDouble(out double result3))
                {
                    try
                    {
                        // The typed number goes through GetSIValue before being stored, and Size
                        // is shown again through GetDisplayString. A zero or negative result is
                        // dropped in the same way as a bad count.
                        Size = UnitService.GeometryConverter.GetSIValue(result3);
                        OnPropertyChanged(nameof(SizeValue));
                    }
                    catch (Exception) { }
                }
            }
        }

        public string GetRebarLayerDescription(IConcreteSection concreteBeam)
        {
            // Only the first longitudinal reinforcement of the section supplies the material name.
            string longMaterialName = concreteBeam.LongitudinalReinforcements.FirstOrDefault().GetLongitudinalMaterialCanvasName();

            // Count, material name and displayed size are joined without separators; unlike the
            // other reinforcement view models, a "Custom" name is not replaced here.
            string rebarDescription = $"{n}{longMaterialName}{UnitService.GeometryConverter.GetDisplayString(Size)}";
            return rebarDescription;
        }

        // Logic
        private int _n;
        public int n
        {
            get => _n;
            private set
            {
                if (value < 0) throw new ArgumentOutOfRangeException("n");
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

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
