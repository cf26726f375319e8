/*
 * Editable view model for a layer of bars described by bar size, spacing and a cover c that is
 * either entered or left on Auto. Bound text properties parse user input, convert it with
 * GetSIValue and store it through validating setters, silently keeping the old value when parsing
 * or validation fails. GetRebarLayerDescription produces a size-per-spacing label from the
 * section's first longitudinal material.
 */
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.DesktopUI.Library.Extensions;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Services;
using GarveZa.Library.Units.Extensions;
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Media;

namespace BelveZa.Concrete.DesktopUI.Library.Models
{
    public class ReinforcementLayerViewModel : IReinforcementViewModel
    {
        #region Constructors
        /// <summary>
        /// Defaults to size 0.012, spacing 0.024, cover 0.050 and automatic cover.
        /// </summary>
        public ReinforcementLayerViewModel() : this(0.012, 0.024, 0.050, true)
        {
        }
        /// <summary>
        /// When true, cValue shows "Auto" instead of c; the stored c is kept and is still shown by
        /// cDisplayValue.
        /// </summary>
        public bool cAuto { get; set; } = true;
        /// <summary>
        /// Spacing, c and Size are validated in that order, so the first out-of-range argument
        /// throws ArgumentOutOfRangeException out of the constructor; cAuto is stored as given.
        /// </summary>
        public ReinforcementLayerViewModel(double size, double spacing, double c, bool cAuto)
        {
            Spacing = spacing;
            this.c = c; this.cAuto = cAuto;
            Size = size;
        }
        #endregion Constructors

        public event PropertyChangedEventHandler? PropertyChanged;

        // Binding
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
                        Size = UnitService.GeometryConverter.GetSIValue(result3);
                        OnPropertyChanged(nameof(SizeValue));
                    }
                    catch (Exception) { }
                }
            }
        }
        /// <summary>
        /// Same parse, convert and swallow pattern as SizeValue: a zero or negative spacing leaves
        /// Spacing unchanged, with no notification.
        /// </summary>
        public string SpacingValue
        {
            get
            {
                return UnitService.GeometryConverter.GetDisplayString(Spacing);
            }
            set
            {
                if (value.TryParseToDouble(out double result2))
                {
                    try
                    {
                        Spacing = UnitService.GeometryConverter.GetSIValue(result2);
                        OnPropertyChanged(nameof(SpacingValue));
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
            // Text that TryParseToDouble accepts sets c and turns Auto off; any other text
            // switches to Auto without touching c. A negative value throws from c before cAuto
            // changes, so the mode stays as it was.
            set
            {
                if (value.TryParseToDouble(out double result1))
                {
                    try
                    {
                        c = UnitService.GeometryConverter.GetSIValue(result1);
                        cAuto = false;
                    }
                    catch (Exception) { }
                }
                else
                {
                    cAuto = true;
                }
                // Raised after every assignment, whether or not the text parsed; only
                // cDisplayValue is announced.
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
            string longMaterialDisplayName = concreteBeam.LongitudinalReinforcements.FirstOrDefault().GetLongitudinalMaterialCanvasName();

            // A "Custom" material name is shown as the ϕ symbol.
            if (longMaterialDisplayName == "Custom") {
                longMaterialDisplayName = "ϕ";
            }

            // Example: with the name "ϕ" the label reads ϕ, then the displayed size, a slash and
            // the displayed spacing, with no spaces.
            string rebarDescription = $"{longMaterialDisplayName}{UnitService.GeometryConverter.GetDisplayString(Size)}/{UnitService.GeometryConverter.GetDisplayString(Spacing)}";
            return rebarDescription;
        }

        // Logic
        private double _size;
        public double Size
        {
            get => _size;
            private set
            {
                if (value <= 0) throw new ArgumentOutOfRangeException("Size");
                _size = value;
            }
        }
        private double _spacing;
        public double Spacing
        {
            get => _spacing;
            private set
            {
                if (value <= 0) throw new ArgumentOutOfRangeException("Spacing");
                _spacing = value;
            }
        }
        /// <summary>
        /// Zero is allowed here, unlike Size and Spacing. The public setter lets any code set c
        /// directly, without changing cAuto.
        /// </summary>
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


        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
