using DaldaVo.DesktopUI.Services;
using DaldaVo.Library.Models.Enums;
using DaldaVo.Library.Models.Supports;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace DaldaVo.DesktopUI.Windows.MainWindow.UserControls
{
    /// <summary>
    /// One support as a table row: its location and whether its elongation, its deflections (with
    /// torsion) and its rotations are fixed, set through the support's own methods. A group whose
    /// conditions differ, or hold a spring, shows as neither fixed nor free until it is set.
    /// </summary>
    public class SupportRowViewModel : IModelRow<Support>
    {
        public SupportRowViewModel() : this(new Support()) { }

        public SupportRowViewModel(Support support)
        {
            Base = support;
            Location = ModelRowValue.Create(UnitService.XAxesConverter, support.Location, value => Base.Location = value);
        }

        public Support Base { get; }

        public ValueWithUnit<Lenght> Location { get; }

        public bool? IsElongationFixed
        {
            get => IsFixed(Base.ElongationSupport);
            set
            {
                if (value.HasValue && value != IsElongationFixed)
                    Base.ElongationSupport = new SupportCondition(value.Value);
            }
        }

        public bool? IsDeflectionFixed
        {
            get => IsFixed(Base.WeakAxisDeflectionSupport, Base.StrongAxisDeflectionSupport, Base.TorsionSupport);
            set
            {
                if (value.HasValue)
                    Base.SetDeflectionSupports(value.Value);
            }
        }

        public bool? IsRotationFixed
        {
            get => IsFixed(Base.WeakAxisRotationSupport, Base.StrongAxisRotationSupport);
            set
            {
                if (value.HasValue)
                    Base.SetRotationSupports(value.Value);
            }
        }

        private static bool? IsFixed(params SupportCondition[] conditions)
        {
            if (conditions.All(item => item.Type == SupportConditionType.Fixed))
                return true;
            if (conditions.All(item => item.Type == SupportConditionType.Free))
                return false;
            return null;
        }
    }
}
