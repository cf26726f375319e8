/*
 * Turns a steel column into the engine's cross-section and material objects. The section type
 * depends on the warping constant: a NaN Iomega gives a plain CrossSection, and any other value
 * gives a ThinWalledCrossSection that also carries warping. The normal material takes E and G
 * straight from the steel grade, while the fire material scales both by a reduction factor from
 * the design adapter. Section extents are measured from the shear-centre z coordinate.
 */
using System;
using DaldaVo.Solver.Models;
using SteelSection = MiviZo.Steel.Library.Models.Sections.ISection;
using CrossSection = MelsaBex.Library.Models.CrossSections.CrossSection;
using ThinWalledCrossSection = MelsaBex.Library.Models.CrossSections.ThinWalledCrossSection;
using MelsaBex.Library.Models;
using SteelMaterial = BelveZa.Steel.Material.Library.Models.SteelMaterial;


namespace DaldaVo.Solver.Adapters
{
    internal class MelsaBexSteelAdapter
    {
        /// <summary>
        /// Used only to obtain the fire reduction factor for the modulus.
        /// </summary>
        private readonly BelveZaSteelAdapter _designAdaptor;

        internal MelsaBexSteelAdapter(SteelColumn column)
        {
            Column = column ?? throw new ArgumentNullException(nameof(column));
            _designAdaptor = new BelveZaSteelAdapter(Column);
        }

        internal SteelColumn Column { get; }

        internal CrossSection GetCrossSection()
        {
            SteelSection daldaVoCrossSection = Column.Section;
            CrossSection crossSection;

            // A NaN warping constant marks a section without warping data, so the plain section
            // type is used.
            if (double.IsNaN(daldaVoCrossSection.Iomega))
            {
                // The shear-centre z coordinate feeds the strong-axis offset and the y coordinate
                // feeds the weak-axis offset. Shear areas stay zero in both branches.
                crossSection = new CrossSection(
                                    area: daldaVoCrossSection.A,
                                    strongAxisMomentOfInertia: daldaVoCrossSection.Iy,
                                    weakAxisMomentOfInertia: daldaVoCrossSection.Iz,
                                    torsionalConstant: daldaVoCrossSection.It,
                                    strongAxisShearCenterOffset: daldaVoCrossSection.ShearCenter.z,
                                    weakAxisShearCenterOffset: daldaVoCrossSection.ShearCenter.y,
                                    strongAxisWagnerCoefficient: daldaVoCrossSection.StrongAxisWagnerCoefficient,
                                    weakAxisWagnerCoefficient: daldaVoCrossSection.WeakAxisWagnerCoefficient,
                                    strongAxisShearArea: 0,
                                    weakAxisShearArea: 0);
            }
            else
            {
                crossSection = new ThinWalledCrossSection(
                                    area: daldaVoCrossSection.A,
                                    strongAxisMomentOfInertia: daldaVoCrossSection.Iy,
                                    weakAxisMomentOfInertia: daldaVoCrossSection.Iz,
                                    torsionalConstant: daldaVoCrossSection.It,
                                    strongAxisShearCenterOffset: daldaVoCrossSection.ShearCenter.z,
                                    weakAxisShearCenterOffset: daldaVoCrossSection.ShearCenter.y,
                                    strongAxisWagnerCoefficient: daldaVoCrossSection.StrongAxisWagnerCoefficient,
                                    weakAxisWagnerCoefficient: daldaVoCrossSection.WeakAxisWagnerCoefficient,
                                    warpingConstant: daldaVoCrossSection.Iomega,
                                    strongAxisShearArea: 0,
                                    weakAxisShearArea: 0);
            }
            
            return crossSection;
        }

        internal Material GetMaterial()
        {
            SteelMaterial steel = Column.SteelGrade;

            var material = new Material(youngsModulus: steel.E, shearModulus: steel.G);
            
            return material;
        }

        internal Material GetFireMaterial()
        {
            // E and G are scaled by the same factor, so their ratio is kept. For example, E =
            // 210e9 with a factor of 0.5 gives 105e9.
            double reduktionsFaktor = _designAdaptor.GetReductionFactorForYoungsModuluesDueToFire();
            SteelMaterial steel = Column.SteelGrade;
            var material = new Material(youngsModulus: steel.E * reduktionsFaktor, shearModulus: steel.G * reduktionsFaktor);

            return material;
        }

        internal (double top, double bottom) GetCrossSectionTopAndBottom()
        {
            // Extents are relative to the shear centre, and the first element is the lower one.
            // MinZ -0.1, MaxZ 0.2 and a shear centre at z = 0.05 give (-0.15, 0.15).
            double bottom = Column.Section.Shape.MinZ() - Column.Section.ShearCenter.z;
            double top = Column.Section.Shape.MaxZ() - Column.Section.ShearCenter.z;

            return (bottom, top);
        }
    }
}
