/*
 * Replaces the plain strong- and weak-axis shear forces in a concrete column's sectional forces
 * with design shear values from the BelveZa V2CalculationService, using one service per axis. Each
 * service gets every station's shear force, the column's cot theta and an internal lever arm z.
 * The section computes z from the partial safety factors of the chosen stiffness state. The
 * stations both services report as important are inserted into the force list as interpolated
 * duplicate pairs, so a jump in V2 can put its left value on the first copy and its right value on
 * the second. The strong-axis pass runs first and the weak-axis pass reads its output, so each
 * keeps the other's design value.
 */
using Exceptionless;
using DaldaVo.Solver.Adapters;
using DaldaVo.Solver.Enums;
using DaldaVo.Solver.Models;
using DaldaVo.Solver.Models.Results.Concrete;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Services;
using BelveZa.Concrete.Library.Services.V2Calculation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DaldaVo.Solver.Calculators.ConcreteCalculators
{
    internal class ConcreteDesignShearForceCalculator
    {
        /// <summary>
        /// Built once from the column; here it only converts the column's strong- and weak-axis
        /// load attack points into the library's form.
        /// </summary>
        private readonly BelveZaConcreteAdapter _designAdaptor;

        internal ConcreteDesignShearForceCalculator(ConcreteColumn column)
        {
            // A null column throws here, before the adapter is built from it.
            Column = column ?? throw new ArgumentNullException(nameof(column));
            _designAdaptor = new BelveZaConcreteAdapter(column);
        }

        internal ConcreteColumn Column { get; }

        /// <summary>
        /// Returns a new sequence instead of changing the input. Only a RectangularConcreteSection
        /// with no shear reinforcement skips the work; any other section type goes through the
        /// calculation.
        /// </summary>
        internal IEnumerable<ConcreteSectionalForce> AddDesignShearForceToSectionalForces(IEnumerable<ConcreteSectionalForce> sectionalForces, ConcreteStiffness concreteStiffness)
        {
            //If the section doesn't have shear reinforcement, we can't calculate the design shear force, so we will just return the sectional forces.
            if (Column.Section is RectangularConcreteSection { ShearReinforcements.Count: 0 }) return sectionalForces;

            try
            {
                // Both V2 inputs are built from the original stations, before important x values
                // are inserted, so the two services see the same grid.
                var strongAxisSectionalForcesForDesignShearForceCalculation =
                    GetStrongAxisSectionalForcesForV2Calculation(sectionalForces, concreteStiffness);
                var strongAxisV2CalculationService =
                    new V2CalculationService(strongAxisSectionalForcesForDesignShearForceCalculation,
                        _designAdaptor.GetLoadAttackPoint(Column.StrongAxisLoadAttackPoint));

                var weakAxisSectionalForcesForDesignShearForceCalculation =
                    GetWeakAxisSectionalForcesForV2Calculation(sectionalForces, concreteStiffness);
                var weakAxisV2CalculationService =
                    new V2CalculationService(weakAxisSectionalForcesForDesignShearForceCalculation,
                        _designAdaptor.GetLoadAttackPoint(Column.WeakAxisLoadAttackPoint));

                // This reassignment also affects the catch block: a failure after this line
                // returns the list that already holds the inserted stations.
                sectionalForces = GetSectionalForcesWithAddedImportantXValues(strongAxisV2CalculationService.ImportantXValues
                                                                              .Concat(weakAxisV2CalculationService
                                                                                  .ImportantXValues), sectionalForces);

                var strongAxisSectionalForcesWithDesignShearForce =
                    GetStrongAxisSectionalForcesWithDesignShearForce(sectionalForces,
                        strongAxisV2CalculationService);

                // The weak-axis pass takes the strong-axis result as input and copies its
                // StrongAxisDesignShearForce through, so this order keeps both design values.
                strongAxisSectionalForcesWithDesignShearForce =
                    GetWeakAxisSectionalForcesWithDesignShearForce(strongAxisSectionalForcesWithDesignShearForce,
                        weakAxisV2CalculationService);

                return strongAxisSectionalForcesWithDesignShearForce;
            }
            catch (Exception e)
            {
                // Any failure is reported to Exceptionless, and the method returns sectionalForces
                // as it stands, without the design shear replacement. This includes First()/Last()
                // throwing during interpolation and the Invalid result or unknown stiffness
                // throws.
                e.ToExceptionless().Submit();
                return sectionalForces;
            }

        }

        /// <summary>
        /// Stations must be in ascending location order. An important x strictly between stations
        /// is added twice, interpolated from its neighbours, just before the first station past it.
        /// One equal to a station's location is dropped because that station already exists, and
        /// ones beyond the last station are never reached. Example: stations 0, 2, 4 with important
        /// x 1, 4, 1 give 0, 1, 1, 2, 4.
        /// </summary>
        private IEnumerable<ConcreteSectionalForce> GetSectionalForcesWithAddedImportantXValues(IEnumerable<double> importantXValues, IEnumerable<ConcreteSectionalForce> sectionalForces)
        {
            // Distinct stops a value reported by both axes from being inserted twice over, and
            // sorting lets the loop always take the smallest remaining value.
            var importantX = importantXValues.Distinct().OrderBy(item => item).ToList();
            var sectionalForcesWithAddedImportantXValues = new List<ConcreteSectionalForce>();
            foreach (var sectionalForce in sectionalForces)
            {
                while (importantX.Any(item => item <= sectionalForce.Location))
                {
                    // The list is sorted and the while condition found a value at or below the
                    // location, so the first remaining value also lies at or below it and the
                    // check below always passes.
                    var importantXValue = importantX.FirstOrDefault();
                    if (sectionalForce.Location >= importantXValue)
                    {
                        if (sectionalForce.Location > importantXValue)
                        {
                            // Two identical copies form the pair that the design shear passes read
                            // as left and right of x. An x below the first station makes
                            // CreateNewSectionalForce throw, because no station lies before it.
                            sectionalForcesWithAddedImportantXValues.Add(CreateNewSectionalForce(sectionalForces,
                                importantXValue));
                            sectionalForcesWithAddedImportantXValues.Add(CreateNewSectionalForce(sectionalForces,
                                importantXValue));
                        }

                        // Removing the value is what ends the while loop.
                        importantX.Remove(importantXValue);
                    }
                }

                sectionalForcesWithAddedImportantXValues.Add(sectionalForce);
            }
          

            return sectionalForcesWithAddedImportantXValues;
        }

        /// <summary>
        /// Writes the strong-axis V2 into StrongAxisDesignShearForce on a copy of each station.
        /// Zero shear stays zero, no V2 at x keeps the plain shear force, and more than two V2
        /// values throw.
        /// </summary>
        private IEnumerable<ConcreteSectionalForce> GetStrongAxisSectionalForcesWithDesignShearForce(
            IEnumerable<ConcreteSectionalForce> sectionalForces, V2CalculationService v2CalculationService)
        {
            var sectionalForcesWithShearForceDesign = new List<ConcreteSectionalForce>();
            // After each station the flag flips if its location appears exactly twice, and is
            // reset to true otherwise. At a pair at x = 1, the first copy is read with true and
            // flips it to false; the second is read with false and flips it back to true.
            var startSectionalForce = true;
            foreach (var sectionalForce in sectionalForces)
            {
                var sectionalLocation = sectionalForce.Location;
                var v2 = v2CalculationService.GetV2AtX(sectionalLocation);
                var shearForce = sectionalForce.StrongAxisShearForce;

                // Two V2 values mark a duplicated pair: the first copy takes First and the second
                // takes Last.
                if (v2.Count() == 1 || (v2.Count() == 2 && startSectionalForce))
                {
                    // A station with zero shear keeps zero instead of the V2 value.
                    if (shearForce != 0) shearForce = v2.First();
                    sectionalForcesWithShearForceDesign.Add(new ConcreteSectionalForce(sectionalForce, shearForce, sectionalForce.WeakAxisDesignShearForce, sectionalForce.StrongAxisDeflectionFromShrinkage, sectionalForce.WeakAxisDeflectionFromShrinkage));
                }
                else if (v2.Count() == 2 && !startSectionalForce)
                {
                    if (shearForce != 0) shearForce = v2.Last();
                    sectionalForcesWithShearForceDesign.Add(new ConcreteSectionalForce(sectionalForce, shearForce, sectionalForce.WeakAxisDesignShearForce, sectionalForce.StrongAxisDeflectionFromShrinkage, sectionalForce.WeakAxisDeflectionFromShrinkage));
                }
                else if (v2.Count() == 0)
                {
                    // With no V2 at this x, the plain strong-axis shear force is written as the
                    // design value.
                    sectionalForcesWithShearForceDesign.Add(new ConcreteSectionalForce(sectionalForce, shearForce, sectionalForce.WeakAxisDesignShearForce, sectionalForce.StrongAxisDeflectionFromShrinkage, sectionalForce.WeakAxisDeflectionFromShrinkage));
                }
                else
                {
                    throw new Exception("Invalid result");
                }

                //Change if the last sectionalForce was added twice, we don't toggle
                if (sectionalForces.Where(item => item.Location == sectionalForce.Location).Count() == 2)
                    startSectionalForce = !startSectionalForce;
                else
                    startSectionalForce = true;
            }

            return sectionalForcesWithShearForceDesign;
        }

        /// <summary>
        /// Indexes the lever-arm forces with the same i as the stations, so it relies on the
        /// service returning one force per station, in the same order.
        /// </summary>
        private IEnumerable<SectionalForceForV2Calculation> GetStrongAxisSectionalForcesForV2Calculation(IEnumerable<ConcreteSectionalForce> sectionalForces, ConcreteStiffness concreteStiffness)
        {
            var sectionalFocesList = sectionalForces.ToList();
            // Strong-axis bending moments go to the Z-axis shear lever arm; the weak-axis builder
            // uses the Y axis.
            var leverArmForces = ShearLeverArmSectionalForceService.GetForZAxisShear(sectionalFocesList.Select(item => (item.Location, item.NormalForce, item.StrongAxisBendingMoment)).ToList());
            var v2CalculationSectionalForces = new List<SectionalForceForV2Calculation>();
            for (int i = 0; i < sectionalFocesList.Count(); i++)
            {
                var sectionZ = GetStrongAxisEstimateInternalLeverArm(leverArmForces[i], concreteStiffness);
                // Cot theta is a single column value, the same for every station.
                var cotangensTheta = Column.CotTheta;
                v2CalculationSectionalForces.Add(new SectionalForceForV2Calculation(sectionalFocesList[i].Location, sectionalFocesList[i].StrongAxisShearForce, sectionZ, cotangensTheta));
            }
            return v2CalculationSectionalForces;
        }

        /// <summary>
        /// Mirrors the strong-axis pass for WeakAxisDesignShearForce and copies the input's
        /// strong-axis design value through unchanged.
        /// </summary>
        private IEnumerable<ConcreteSectionalForce> GetWeakAxisSectionalForcesWithDesignShearForce(
            IEnumerable<ConcreteSectionalForce> sectionalForces, V2CalculationService v2CalculationService)
        {
            var sectionalForcesWithShearForceDesign = new List<ConcreteSectionalForce>();
            var startSectionalForce = true;
            foreach (var sectionalForce in sectionalForces)
            {
                var sectionalLocation = sectionalForce.Location;
                var v2 = v2CalculationService.GetV2AtX(sectionalLocation);
                var shearForce = sectionalForce.WeakAxisShearForce;

                if (v2.Count() == 1 || (v2.Count() == 2 && startSectionalForce))
                {
                    if (shearForce != 0) shearForce = v2.First();
                    sectionalForcesWithShearForceDesign.Add(new ConcreteSectionalForce(sectionalForce, sectionalForce.StrongAxisDesignShearForce, shearForce, sectionalForce.StrongAxisDeflectionFromShrinkage, sectionalForce.WeakAxisDeflectionFromShrinkage));
                }
                else if (v2.Count() == 2 && !startSectionalForce)
                {
                    if (shearForce != 0) shearForce = v2.Last();
                    sectionalForcesWithShearForceDesign.Add(new ConcreteSectionalForce(sectionalForce, sectionalForce.StrongAxisDesignShearForce, shearForce, sectionalForce.StrongAxisDeflectionFromShrinkage, sectionalForce.WeakAxisDeflectionFromShrinkage));
                }
                else if (v2.Count() == 0)
                {
                    // With no V2 here, the plain weak-axis shear force becomes the design value.
                    sectionalForcesWithShearForceDesign.Add(new ConcreteSectionalForce(sectionalForce, sectionalForce.StrongAxisDesignShearForce, shearForce, sectionalForce.StrongAxisDeflectionFromShrinkage, sectionalForce.WeakAxisDeflectionFromShrinkage));
                }
                else
                {
                    throw new Exception("Invalid result");
                }

                //Change if the last sectionalForce was added twice, we don't toggle
                if (sectionalForces.Where(item => item.Location == sectionalForce.Location).Count() == 2)
                    startSectionalForce = !startSectionalForce;
                else
                    startSectionalForce = true;
            }

            return sectionalForcesWithShearForceDesign;
        }
        /// <summary>
        /// Same as the strong-axis builder, but uses weak-axis moments, Y-axis lever arms and
        /// weak-axis shear forces.
        /// </summary>
        private IEnumerable<SectionalForceForV2Calculation> GetWeakAxisSectionalForcesForV2Calculation(IEnumerable<ConcreteSectionalForce> sectionalForces, ConcreteStiffness concreteStiffness)
        {
            var sectionalFocesList = sectionalForces.ToList();
            var leverArmForces = ShearLeverArmSectionalForceService.GetForYAxisShear(sectionalFocesList.Select(item => (item.Location, item.NormalForce, item.WeakAxisBendingMoment)).ToList());
            var v2CalculationSectionalForces = new List<SectionalForceForV2Calculation>();
            for (int i = 0; i < sectionalFocesList.Count(); i++)
            {
                var sectionZ = GetWeakAxisEstimateInternalLeverArm(leverArmForces[i], concreteStiffness);
                var cotangensTheta = Column.CotTheta;
                v2CalculationSectionalForces.Add(new SectionalForceForV2Calculation(sectionalFocesList[i].Location, sectionalFocesList[i].WeakAxisShearForce, sectionZ, cotangensTheta));
            }
            return v2CalculationSectionalForces;
        }

        /// <summary>
        /// Picks partial safety factors by stiffness state, then lets the section compute z for
        /// Z-axis shear from NEd and MyEd. SLS uses 1 for both factors, ALS and Fire share
        /// GammaSFireALS, and any other state throws.
        /// </summary>
        private double GetStrongAxisEstimateInternalLeverArm(SectionalForce leverArmForce, ConcreteStiffness stiffnessType)
        {
            //Get Z for Shear
            double gammaC;
            double gammaS;
            switch (stiffnessType)
            {
                case ConcreteStiffness.ULS:
                    gammaC = Column.DesignSettings.GammaC;
                    gammaS = Column.DesignSettings.GammaS;
                    break;
                case ConcreteStiffness.ALS:
                    gammaC = Column.DesignSettings.GammaCALS;
                    gammaS = Column.DesignSettings.GammaSFireALS;
                    break;
                case ConcreteStiffness.SLS:
                    gammaC = 1;
                    gammaS = 1;
                    break;
                case ConcreteStiffness.Fire:
                    gammaC = Column.DesignSettings.GammaCFire;
                    gammaS = Column.DesignSettings.GammaSFireALS;
                    break;
                default: throw new Exception("Unknown stiffness type");
            }

            var leverArm = Column.Section.GetZForZAxisShear(gammaC, gammaS, leverArmForce.NEd, leverArmForce.MyEd, leverArmForce.MyEdValueType);
            return leverArm;
        }
        /// <summary>
        /// Makes the same factor choice as the strong-axis version, but z comes from
        /// GetZForYAxisShear with MzEd.
        /// </summary>
        private double GetWeakAxisEstimateInternalLeverArm(SectionalForce leverArmForce, ConcreteStiffness stiffnessType)
        {
            //Get Z for Shear
            double gammaC;
            double gammaS;
            switch (stiffnessType)
            {
                case ConcreteStiffness.ULS:
                    gammaC = Column.DesignSettings.GammaC;
                    gammaS = Column.DesignSettings.GammaS;
                    break;
                case ConcreteStiffness.ALS:
                    gammaC = Column.DesignSettings.GammaCALS;
                    gammaS = Column.DesignSettings.GammaSFireALS;
                    break;
                case ConcreteStiffness.SLS:
                    gammaC = 1;
                    gammaS = 1;
                    break;
                case ConcreteStiffness.Fire:
                    gammaC = Column.DesignSettings.GammaCFire;
                    gammaS = Column.DesignSettings.GammaSFireALS;
                    break;
                default: throw new Exception("Unknown stiffness type");
            }

            var leverArm = Column.Section.GetZForYAxisShear(gammaC, gammaS, leverArmForce.NEd, leverArmForce.MzEd, leverArmForce.MzEdValueType);
            return leverArm;
        }

        /// <summary>
        /// Interpolates every field between the nearest stations strictly before and after
        /// location; Last() or First() throws if either side is empty. With sorted stations, x0
        /// &lt; location &lt; x1, so the interpolation never divides by zero here.
        /// </summary>
        private ConcreteSectionalForce CreateNewSectionalForce(IEnumerable<ConcreteSectionalForce> sectionalForces, double location)
        {
            // The last match is the nearest lower neighbour only when the input is sorted
            // ascending.
            var sectionBefore = sectionalForces.Where(item => item.Location < location).Last();
            var sectionAfter = sectionalForces.Where(item => item.Location > location).First();

            var newSectionalForce = new ConcreteSectionalForce(
                location: location,
                normalForce: linearInpterpolation(location, sectionBefore.Location, sectionAfter.Location, sectionBefore.NormalForce, sectionAfter.NormalForce),
                strongAxisShearForce: linearInpterpolation(location, sectionBefore.Location, sectionAfter.Location, sectionBefore.StrongAxisShearForce, sectionAfter.StrongAxisShearForce),
                strongAxisBendingMoment: linearInpterpolation(location, sectionBefore.Location, sectionAfter.Location, sectionBefore.StrongAxisBendingMoment, sectionAfter.StrongAxisBendingMoment),
                strongAxisRotation: linearInpterpolation(location, sectionBefore.Location, sectionAfter.Location, sectionBefore.StrongAxisRotation, sectionAfter.StrongAxisRotation),
                strongAxisDeflection: linearInpterpolation(location, sectionBefore.Location, sectionAfter.Location, sectionBefore.StrongAxisDeflection, sectionAfter.StrongAxisDeflection),
                weakAxisShearForce: linearInpterpolation(location, sectionBefore.Location, sectionAfter.Location, sectionBefore.WeakAxisShearForce, sectionAfter.WeakAxisShearForce),
                weakAxisBendingMoment: linearInpterpolation(location, sectionBefore.Location, sectionAfter.Location, sectionBefore.WeakAxisBendingMoment, sectionAfter.WeakAxisBendingMoment),
                weakAxisRotation: linearInpterpolation(location, sectionBefore.Location, sectionAfter.Location, sectionBefore.WeakAxisRotation, sectionAfter.WeakAxisRotation),
                weakAxisDeflection: linearInpterpolation(location, sectionBefore.Location, sectionAfter.Location, sectionBefore.WeakAxisDeflection, sectionAfter.WeakAxisDeflection),
                strongAxisDesignShearForce: linearInpterpolation(location, sectionBefore.Location, sectionAfter.Location, sectionBefore.StrongAxisDesignShearForce, sectionAfter.StrongAxisDesignShearForce),
                weakAxisDesignShearForce: linearInpterpolation(location, sectionBefore.Location, sectionAfter.Location, sectionBefore.WeakAxisDesignShearForce, sectionAfter.WeakAxisDesignShearForce),
                strongAxisDeflectionFromShrinkage: linearInpterpolation(location, sectionBefore.Location, sectionAfter.Location, sectionBefore.StrongAxisDeflectionFromShrinkage, sectionAfter.StrongAxisDeflectionFromShrinkage),
                weakAxisDeflectionFromShrinkage: linearInpterpolation(location, sectionBefore.Location, sectionAfter.Location, sectionBefore.WeakAxisDeflectionFromShrinkage, sectionAfter.WeakAxisDeflectionFromShrinkage)
                );
            return newSectionalForce;
        }

        /// <summary>
        /// Straight-line interpolation through (x0, y0) and (x1, y1). Example: x = 1 between (0,
        /// 10) and (2, 20) gives 10 + 1 × 10 / 2 = 15.
        /// </summary>
        private double linearInpterpolation(double x, double x0, double x1, double y0, double y1)
        {
            // When both points coincide and share a value, y0 is returned instead of evaluating 0
            // × 0 / 0, which gives NaN.
            if (x == x0 && x0 == x1 && y0 == y1) return y0;

            return y0 + (x - x0) * (y1 - y0) / (x1 - x0);
        }
    }
}
