using DaldaVo.Solver.Models;
using DaldaVo.Solver.Models.Results;
using DaldaVo.Solver.Settings;
using CrossSection = MelsaBex.Library.Models.CrossSections.CrossSection;
using ConcreteSection = BelveZa.Concrete.Library.Models.ConcreteSections.IConcreteSection;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.ConcreteSections.Fire;
using BelveZa.Concrete.Library.Services;
using BelveZa.Concrete.Library.Models;
using DaldaVo.Solver.Enums;
using System.Linq;
using MelsaBex.Library.Models;
using SectionalForce = DaldaVo.Solver.Models.Results.SectionalForce;

namespace DaldaVo.Solver.Adapters
{
    internal class MelsaBexConcreteAdapter
    {
        /// <summary>
        /// One stiffness service per ConcreteStiffness value; they are all built once in the
        /// constructor and are only read afterwards.
        /// </summary>
        private readonly ConcreteBeamStiffnessServices _concreteBeamStiffnessServicesSLS;
        private readonly ConcreteBeamStiffnessServices _concreteBeamStiffnessServicesULS;
        private readonly ConcreteBeamStiffnessServices _concreteBeamStiffnessServicesALS;
        private readonly ConcreteBeamStiffnessServices _concreteBeamStiffnessServicesPreFire;
        private readonly ConcreteBeamStiffnessServices _concreteBeamStiffnessServicesFire;
        /// <summary>
        /// Shrinkage curvatures always use characteristic SLS stiffness, whatever stiffness type
        /// the caller is working with.
        /// </summary>
        private readonly ShrinkageMomentServices _shrinkageMomentServicesSLS;
        private readonly BelveZaConcreteAdapter _designAdapter;
        private readonly ThermalExpansionServices _thermalExpansionServices;

        internal MelsaBexConcreteAdapter(ConcreteColumn column)
        {
            Column = column ?? throw new ArgumentNullException(nameof(column));

            bool isDanishNationalAnex = column.DesignSettings.DesignCode == DesignCode.EuroCodeWithDanishNationalAnnex;

            // Under the Danish annex the GammaC-family settings are used; otherwise the
            // GammaCE-family settings are used. Outside the Danish annex, gammaFire and
            // gammaFireConve both come from GammaCEFireALS.
            double gammaC = isDanishNationalAnex ? column.DesignSettings.GammaC : column.DesignSettings.GammaCE;
            double gammaFire = isDanishNationalAnex ? column.DesignSettings.GammaCALS : column.DesignSettings.GammaCEFireALS;
            double gammaFireConve = isDanishNationalAnex ? column.DesignSettings.GammaCFire : column.DesignSettings.GammaCEFireALS;

            // The design adapter must exist before the end of the constructor, because it supplies
            // both the reduced fire section and the thermal-expansion service.
            _designAdapter = new BelveZaConcreteAdapter(column);

            // The ULS service receives GammaC and the annex-dependent gammaC as separate
            // arguments, so under the Danish annex the same value is passed twice.
            _concreteBeamStiffnessServicesULS = ConcreteBeamStiffnessServices.CreateForDesign(Column.Section,
                                                                                              column.DesignSettings.GammaC,
                                                                                              gammaC,
                                                                                              column.DesignSettings.GammaS,
                                                                                              column.DesignSettings.GammaCTension);

            // The characteristic service takes only the section, so the SLS stiffness has no
            // partial factors passed to it.
            _concreteBeamStiffnessServicesSLS = ConcreteBeamStiffnessServices.CreateForCharacteristic(Column.Section);

            _concreteBeamStiffnessServicesALS = ConcreteBeamStiffnessServices.CreateForDesign(Column.Section,
                                                                                              column.DesignSettings.GammaCALS,
                                                                                              gammaFire,
                                                                                              column.DesignSettings.GammaSFireALS,
                                                                                              column.DesignSettings.GammaCALS);

            // The PreFire and Fire services get identical factors and differ only in the section
            // they are built on.
            _concreteBeamStiffnessServicesPreFire = ConcreteBeamStiffnessServices.CreateForDesign(Column.Section,
                                                                                                  column.DesignSettings.GammaCFire,
                                                                                                  gammaFireConve,
                                                                                                  column.DesignSettings.GammaSFireALS,
                                                                                                  column.DesignSettings.GammaCFire);

            // The shrinkage service combines the characteristic cracking-moment service with the
            // SLS stiffness service created just above, so the SLS service must be assigned first.
            _shrinkageMomentServicesSLS = new ShrinkageMomentServices(column.Section,
                                                                      1,
                                                                      CrackingMomentServices.CreateForCharacteristic(column.Section),
                                                                      _concreteBeamStiffnessServicesSLS);

            // FireSection has to be set before the Fire stiffness service is built, because that
            // service is created from it.
            FireSection = _designAdapter.GetReducedFireSection();

            // The only service built on the reduced fire section rather than Column.Section.
            _concreteBeamStiffnessServicesFire = ConcreteBeamStiffnessServices.CreateForDesign(FireSection,
                                                                                               column.DesignSettings.GammaCFire,
                                                                                               gammaFireConve,
                                                                                               column.DesignSettings.GammaSFireALS,
                                                                                               column.DesignSettings.GammaCFire);

            _thermalExpansionServices = _designAdapter.GetThermalExpansionServices();
        }


        internal ConcreteColumn Column { get; }
        /// <summary>
        /// The reduced section that GetConcreteSection returns for ConcreteStiffness.Fire.
        /// </summary>
        internal ConcreteSection FireSection { get; }

        /// <summary>
        /// Builds engine inputs from the nominal-stiffness values, with creep, for each axis and
        /// its own buckling length. An unknown stiffnessType throws in the service lookup.
        /// </summary>
        internal (CrossSection crossSection, Material material) GetCrossSectionAndMaterialFromNominalStiffness(double normalForce,
                                                                                                                double longTermRatio,
                                                                                                                double strongAxisBucklingLength,
                                                                                                                double weakAxisBucklingLength,
                                                                                                                ConcreteStiffness stiffnessType)
        {
            var concreteBeamStiffnessServices = GetConcreteBeamStiffnessServices(stiffnessType);

            // The same fixed compressive strength of 28 is passed in every method of this adapter.
            double cubicCompressiveStrength = 28;
            // The setting is scaled by 100 before it is passed on, so 0.7 becomes 70.
            double relativeHumidity = Column.DesignSettings.RelativeHumidity * 100;
            // This method uses 1e9 as its fictitious modulus, while the actual-stiffness methods
            // use 1e10.
            double fictitiousYoungsModulus = 1e9;

            (double strongAxisMomentOfIntertia, double strongAxisYoungsModudus) concreteStiffnessStrongAxis =
                concreteBeamStiffnessServices.GetIy_IncludingCreep_NominelStiffness(normalForce,
                                                                                    relativeHumidity,
                                                                                    cubicCompressiveStrength,
                                                                                    longTermRatio,
                                                                                    strongAxisBucklingLength);

            double iy = concreteStiffnessStrongAxis.strongAxisMomentOfIntertia;
            double EcIy = concreteStiffnessStrongAxis.strongAxisYoungsModudus;
            // The inertia is rescaled so that the fictitious modulus times the new inertia equals
            // the returned modulus times the returned inertia. For example, I = 0.002 and Ec =
            // 30e9 give iy = 0.06, and 1e9 · 0.06 = 6e7 = 30e9 · 0.002.
            iy = iy * EcIy / fictitiousYoungsModulus;

            (double weakAxisMomentOfIntertia, double weakAxisYoungsModudus) concreteStiffnessWeakAxis =
                concreteBeamStiffnessServices.GetIz_IncludingCreep_NominelStiffness(normalForce,
                                                                                    relativeHumidity,
                                                                                    cubicCompressiveStrength,
                                                                                    longTermRatio,
                                                                                    weakAxisBucklingLength);

            double iz = concreteStiffnessWeakAxis.weakAxisMomentOfIntertia;
            double EcIz = concreteStiffnessWeakAxis.weakAxisYoungsModudus;
            iz = iz * EcIz / fictitiousYoungsModulus;

            // The engine material carries a single modulus for both axes, so each axis's own
            // modulus has to travel inside its inertia instead.
            var material = GetMaterial(fictitiousYoungsModulus);
            // This overload fixes the area at 1, so only the two bending stiffnesses carry
            // meaningful values.
            var crossSection = GetCrossSection(iy, iz);

            return (crossSection, material);
        }

        /// <summary>
        /// Returns the uncracked SLS stiffness with the real concrete modulus rather than a
        /// fictitious one.
        /// </summary>
        internal (CrossSection crossSection, Material material) GetUncrackedCrossSectionAndMaterial()
        {
            (double y, double EcI) iy = _concreteBeamStiffnessServicesSLS.GetIyUncracked();
            (double z, double EcI) iz = _concreteBeamStiffnessServicesSLS.GetIzUncracked();

            // Exact double equality is required because one engine material serves both axes; any
            // difference between the two returned moduli throws.
            if (iy.EcI != iz.EcI)
                throw new Exception("Youngs modulus must be the same about strong and weak axis");

            var material = GetMaterial(iy.EcI);
            var crossSection = GetCrossSection(iy.y, iz.z);

            return (crossSection, material);
        }

        /// <summary>
        /// Each axis gets its effective inertia, including creep and tension stiffening, from its
        /// own bending moment; the two axes are computed independently of each other.
        /// </summary>
        internal (CrossSection crossSection, Material material) GetCrossSectionAndMaterialWithActualStiffnessUniaxial(double normalForce,
                                                                                                                      double strongAxisBendingMoment,
                                                                                                                      double weakAxisBendingMoment,
                                                                                                                      double longTermRatio,
                                                                                                                      ConcreteStiffness stiffnessType)
        {
            var concreteBeamStiffnessServices = GetConcreteBeamStiffnessServices(stiffnessType);

            double cubicCompressiveStrength = 28;
            double relativeHumidity = Column.DesignSettings.RelativeHumidity * 100;
            double fictitiousYoungsModulus = 1e10;

            (double strongAxisMomentOfIntertia, double strongAxisYoungsModudus) concreteStiffnessStrongAxis =
                concreteBeamStiffnessServices.GetIyEff_IncludingCreep_IncludingTensionStiffening(normalForce,
                                                                                                strongAxisBendingMoment,
                                                                                                relativeHumidity,
                                                                                                cubicCompressiveStrength,
                                                                                                longTermRatio);

            double iy = concreteStiffnessStrongAxis.strongAxisMomentOfIntertia;
            double EcIy = concreteStiffnessStrongAxis.strongAxisYoungsModudus;
            // Same rescaling as in the nominal method, but against 1e10. For example, I = 0.001
            // and Ec = 25e9 give iy = 0.0025.
            iy = iy * EcIy / fictitiousYoungsModulus;

            (double weakAxisMomentOfIntertia, double weakAxisYoungsModudus) concreteStiffnessWeakAxis =
                concreteBeamStiffnessServices.GetIzEff_IncludingCreep_IncludingTensionStiffening(normalForce,
                                                                                                 weakAxisBendingMoment,
                                                                                                 relativeHumidity,
                                                                                                 cubicCompressiveStrength,
                                                                                                 longTermRatio);

            double iz = concreteStiffnessWeakAxis.weakAxisMomentOfIntertia;
            double EcIz = concreteStiffnessWeakAxis.weakAxisYoungsModudus;
            iz = iz * EcIz / fictitiousYoungsModulus;

            var material = GetMaterial(fictitiousYoungsModulus);
            var crossSection = GetCrossSection(iy, iz);

            return (crossSection, material);
        }

        /// <summary>
        /// A single biaxial service call uses both moments together. Its result is scaled into area
        /// and both inertias by the second GetCrossSection overload.
        /// </summary>
        internal (CrossSection crossSection, Material material) GetCrossSectionAndMaterialWithActualStiffnessBiaxial(double normalForce,
                                                                                                                    double strongAxisBendingMoment,
                                                                                                                    double weakAxisBendingMoment,
                                                                                                                    double longTermRatio,
                                                                                                                    ConcreteStiffness stiffnessType)
        {
            var concreteBeamStiffnessServices = GetConcreteBeamStiffnessServices(stiffnessType);

            double cubicCompressiveStrength = 28;
            double relativeHumidity = Column.DesignSettings.RelativeHumidity * 100;
            double fictitiousYoungsModulus = 1e10;

            ConcreteStiffnessResult concreteStiffnessResult =
                concreteBeamStiffnessServices.GetIEff_IncludingCreep_IncludingTensionStiffening_Biaxial(normalForce,
                                                                                                        strongAxisBendingMoment,
                                                                                                        weakAxisBendingMoment,
                                                                                                        relativeHumidity,
                                                                                                        cubicCompressiveStrength,
                                                                                                        longTermRatio);

            var material = GetMaterial(fictitiousYoungsModulus);
            var crossSection = GetCrossSection(concreteStiffnessResult, fictitiousYoungsModulus);

            return (crossSection, material);
        }

        /// <summary>
        /// Returns true only when the moments act about at most one axis and the reinforcement is
        /// balanced about the axis that carries no moment. With an empty force list both moment
        /// flags are false, so the result depends only on the reinforcement check.
        /// </summary>
        internal bool IsUniaxiallyStiffnessAcceptable(IEnumerable<SectionalForce> sectionalForces,
                                                      ConcreteStiffness stiffnessType)
        {
            var concreteSection = GetConcreteSection(stiffnessType);

            double strongAxisEccentricity = 0;
            double weakAxisEccentricity = 0;

            // Only fire sections carry eccentricities; every other section keeps both
            // eccentricities at zero.
            if (concreteSection is IConcreteSectionFire concreteSectionFire)
            {
                strongAxisEccentricity = concreteSectionFire.EccentricityY;
                weakAxisEccentricity = concreteSectionFire.EccentricityZ;
            }

            // hasStrongAxisMoment tests WeakAxisBendingMoment plus N times EccentricityY, rounded
            // to whole units. A sum of 0.4 rounds to 0 and counts as no moment, while 0.6 counts
            // as a moment.
            bool hasStrongAxisMoment = sectionalForces.Any(item =>
                                                     Math.Round(item.WeakAxisBendingMoment + item.NormalForce * strongAxisEccentricity, 0) != 0);

            bool hasWeakAxisMoment = sectionalForces.Any(item =>
                                                     Math.Round(item.StrongAxisBendingMoment + item.NormalForce * weakAxisEccentricity, 0) != 0);

            // Moments about both axes rule out a uniaxial treatment, whatever the reinforcement
            // looks like.
            if (hasWeakAxisMoment && hasStrongAxisMoment)
            {
                return false;
            }

            // The check weights each bar by As times fyk times its position and sums the results.
            // Two equal bars at y = +0.1 and y = -0.1 cancel out, so isStrongAxial is true.
            bool isStrongAxial = Math.Round(concreteSection.LongitudinalReinforcements.Sum(item => item.Rebar.As * item.Material.fyk * item.yPosition), 3) == 0;
            bool isWeakAxial = Math.Round(concreteSection.LongitudinalReinforcements.Sum(item => item.Rebar.As * item.Material.fyk * item.zPosition), 3) == 0;

            // isStrongAxial pairs with hasStrongAxisMoment, and isWeakAxial pairs with
            // hasWeakAxisMoment; the strong pair is tested first.
            if (isStrongAxial && !hasStrongAxisMoment)
            {
                return true;
            }
            else if (isWeakAxial && !hasWeakAxisMoment)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Despite the tuple names, the first element holds the negative half-depth. A rectangular
        /// section with a height of 0.4 gives (-0.2, 0.2).
        /// </summary>
        internal (double top, double bottom) GetCrossSectionTopAndBottom()
        {
            if (Column.Section is RectangularConcreteSection rectangularConcreteSection)
            {
                double bottom = -rectangularConcreteSection.Height / 2;
                double top = rectangularConcreteSection.Height / 2;

                return (bottom, top);
            }
            else if (Column.Section is CircularConcreteSection circularConcreteSection)
            {
                double bottom = -circularConcreteSection.Diameter / 2;
                double top = circularConcreteSection.Diameter / 2;

                return (bottom, top);
            }

            // Only rectangular and circular sections are handled; any other section type throws.
            throw new NotImplementedException("Concrete Section type not implementet");
        }
        /// <summary>
        /// Weak-axis (z) shrinkage curvature, always computed with the SLS-based shrinkage service.
        /// </summary>
        internal double GetWeakAxisCurvatureFromShrinkage(double normalForce,
                                                          double weakAxisBendingMoment,
                                                          double weakAxisLongtermLoadRatio)
        {
            double cubicCompressiveStrength = 28;
            double relativeHumidity = Column.DesignSettings.RelativeHumidity * 100;

            double curvature = _shrinkageMomentServicesSLS.GetShrinkageCurvatureZAxis(normalForce,
                                                                                    weakAxisBendingMoment,
                                                                                    relativeHumidity,
                                                                                    cubicCompressiveStrength,
                                                                                    weakAxisLongtermLoadRatio);

            return curvature;
        }

        /// <summary>
        /// Strong-axis (y) shrinkage curvature from the same SLS service, using the strong-axis
        /// moment and long-term ratio.
        /// </summary>
        internal double GetStrongAxisCurvatureFromShrinkage(double normalForce,
                                                            double strongAxisBendingMoment,
                                                            double strongAxisLongtermLoadRatio)
        {
            double cubicCompressiveStrength = 28;
            double relativeHumidity = Column.DesignSettings.RelativeHumidity * 100;

            double curvature = _shrinkageMomentServicesSLS.GetShrinkageCurvatureYAxis(normalForce,
                                                                                     strongAxisBendingMoment,
                                                                                     relativeHumidity,
                                                                                     cubicCompressiveStrength,
                                                                                     strongAxisLongtermLoadRatio);

            return curvature;
        }

        /// <summary>
        /// Both shrinkage curvatures come from one call that takes both moments and a single shared
        /// long-term ratio.
        /// </summary>
        internal (double yAxisShrinkageCurvature, double zAxisShrinkageCurvature) GetCurvatureFromShrinkage(
                                                                                            double normalForce,
                                                                                            double strongAxisBendingMoment,
                                                                                            double weakAxisBendingMoment,
                                                                                            double longtermLoadRatio)
        {
            double cubicCompressiveStrength = 28;
            double relativeHumidity = Column.DesignSettings.RelativeHumidity * 100;

            (double yAxisShrinkageCurvature, double zAxisShrinkageCurvature) =
                _shrinkageMomentServicesSLS.GetShrinkageCurvatures(
                    normalForce,
                    strongAxisBendingMoment,
                    weakAxisBendingMoment,
                    relativeHumidity,
                    cubicCompressiveStrength,
                    longtermLoadRatio);

            return (yAxisShrinkageCurvature, zAxisShrinkageCurvature);
        }

        internal (double yAxisThermalCurvature, double zAxisThermalCurvature) GetCurvatureFromThermalExpansion(
                                                                                            double strongAxisBendingMoment,
                                                                                            double weakAxisBendingMoment)
        {
            // The mode is read from the static SolverSettings, so it applies to every adapter
            // instance at once.
            switch (SolverSettings.ThermalExpansionType)
            {
                case ThermalExpansionType.None:
                    // With thermal expansion disabled, both curvatures are zero and the thermal
                    // service is never called.
                    return (0, 0);

                case ThermalExpansionType.AccEN1992_1_2_2023:
                    return _thermalExpansionServices.CalculateThermalCurvatureAccEN1992_1_2_2023(strongAxisBendingMoment, weakAxisBendingMoment);

                case ThermalExpansionType.AccBEF:
                    return _thermalExpansionServices.CalculateThermalCurvatureAccBEF(strongAxisBendingMoment, weakAxisBendingMoment);
            }

            // Any enum value without a case above ends here.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Walks consecutive pairs in enumeration order and records the later point's Location
        /// wherever either moment changes sign. Fewer than two forces give an empty list.
        /// </summary>
        internal IEnumerable<double> GetXCoordinatesAtMomentCrossings(IEnumerable<SectionalForce> sectionalForces)
        {
            List<double> xCoordinates = [];

            var items = sectionalForces.ToList();

            for (int i = 1; i < items.Count; i++)
            {
                // Moments are rounded first with cg. Moments of 5, 0, -5 record only the point
                // holding 0: at the next step the previous value 0 is neither below nor above
                // zero, so no crossing is seen. A pair 0 then 3 is not recorded either.
                if (((cg(items[i].StrongAxisBendingMoment) >= 0 && cg(items[i - 1].StrongAxisBendingMoment) < 0) ||
                     (cg(items[i].StrongAxisBendingMoment) <= 0 && cg(items[i - 1].StrongAxisBendingMoment) > 0))
                     && !xCoordinates.Any(item => item == items[i].Location))
                {
                    xCoordinates.Add(items[i].Location);
                }
                else if (((cg(items[i].WeakAxisBendingMoment) >= 0 && cg(items[i - 1].WeakAxisBendingMoment) < 0) ||
                          (cg(items[i].WeakAxisBendingMoment) <= 0 && cg(items[i - 1].WeakAxisBendingMoment) > 0))
                          && !xCoordinates.Any(item => item == items[i].Location))
                {
                    xCoordinates.Add(items[i].Location);
                }
            }

            return xCoordinates;
        }

        /// <summary>
        /// The area is fixed at 1 and the torsional constant at 1e-6, with zero offsets, Wagner
        /// coefficients and shear areas, so only the two inertias carry section data.
        /// </summary>
        private CrossSection GetCrossSection(double strongAxisMomentOfIntertia,
                                             double weakAxisMomentOfIntertia)
        {
            var crossSection = new CrossSection(area: 1,
                                                strongAxisMomentOfInertia: strongAxisMomentOfIntertia,
                                                weakAxisMomentOfInertia: weakAxisMomentOfIntertia,
                                                torsionalConstant: 1e-6,
                                                strongAxisShearCenterOffset: 0,
                                                weakAxisShearCenterOffset: 0,
                                                strongAxisWagnerCoefficient: 0,
                                                weakAxisWagnerCoefficient: 0,
                                                strongAxisShearArea: 0,
                                                weakAxisShearArea: 0);

            return crossSection;
        }

        private CrossSection GetCrossSection(ConcreteStiffnessResult concreteStiffnessResult,
                                             double fictitiousYoungsModulus)
        {
            // One scale factor for every stiffness term keeps EA and EI correct under the
            // fictitious modulus. For example, Ec_eff = 25e9 gives 2.5.
            double stiffnessFactor = concreteStiffnessResult.Ec_eff / fictitiousYoungsModulus;

            // The engine's section holds no product of inertia or bending-centre offset, so Iyz,
            // YTp and ZTp do not reach it.
            var crossSection = new CrossSection(area: concreteStiffnessResult.A * stiffnessFactor,
                                                strongAxisMomentOfInertia: concreteStiffnessResult.Iy * stiffnessFactor,
                                                weakAxisMomentOfInertia: concreteStiffnessResult.Iz * stiffnessFactor,
                                                torsionalConstant: 1e-6,
                                                strongAxisShearCenterOffset: 0,
                                                weakAxisShearCenterOffset: 0,
                                                strongAxisWagnerCoefficient: 0,
                                                weakAxisWagnerCoefficient: 0,
                                                strongAxisShearArea: 0,
                                                weakAxisShearArea: 0);

            return crossSection;
        }

        /// <summary>
        /// The shear modulus is fixed at 79.3e9 whatever Young's modulus is passed in.
        /// </summary>
        private Material GetMaterial(double youngsModulus)
        {
            var material = new Material(youngsModulus, 79.3e9);

            return material;
        }

        /// <summary>
        /// Maps each stiffness type to the service built for it in the constructor; any other value
        /// throws a plain Exception.
        /// </summary>
        private ConcreteBeamStiffnessServices GetConcreteBeamStiffnessServices(ConcreteStiffness stiffnessType)
        {
            var concreteBeamStiffnessServices = stiffnessType switch
            {
                ConcreteStiffness.SLS => _concreteBeamStiffnessServicesSLS,
                ConcreteStiffness.ULS => _concreteBeamStiffnessServicesULS,
                ConcreteStiffness.ALS => _concreteBeamStiffnessServicesALS,
                ConcreteStiffness.PreFire => _concreteBeamStiffnessServicesPreFire,
                ConcreteStiffness.Fire => _concreteBeamStiffnessServicesFire,
                _ => throw new Exception()
            };

            return concreteBeamStiffnessServices;
        }

        /// <summary>
        /// Only Fire maps to the reduced FireSection; the other four stiffness types use the
        /// original column section.
        /// </summary>
        private ConcreteSection GetConcreteSection(ConcreteStiffness stiffnessType)
        {
            switch (stiffnessType)
            {
                case ConcreteStiffness.SLS:
                case ConcreteStiffness.ULS:
                case ConcreteStiffness.ALS:
                case ConcreteStiffness.PreFire:
                    return Column.Section;

                case ConcreteStiffness.Fire:
                    return FireSection;

                default:
                    throw new NotImplementedException("Unknown stiffness type");
            }
        }

        /// <summary>
        /// Rounds to 6 decimals, so numerical residue counts as zero: cg(1e-9) is 0, which keeps a
        /// value like 1e-9 from registering as a sign change.
        /// </summary>
        internal static double cg(double value) => Math.Round(value, 6);
    }
}
