/*
 * Holds one column model: its load cases, ULS, SLS, ALS and fire load combinations, supports and
 * settings, and gives the derived classes the shared checks they need. The constructor rejects
 * null inputs and supports that share a location. GetAllLoads gathers the loads of every load
 * case, and GetBeamLocation and GetColumnLength measure the column from them. The stability and
 * static-determinacy checks count restrained supports per axis. SolveLoadCases runs the abstract
 * first-order analysis once per load case. GetReferenceLengthAndBeamType picks, per sectional
 * force, the span between fixed supports used for deflection checks.
 */
using DaldaVo.Solver.Enums;
using DaldaVo.Solver.Exceptions;
using DaldaVo.Solver.Models.LoadCases;
using DaldaVo.Solver.Models.LoadCombinations;
using DaldaVo.Solver.Models.Loads;
using DaldaVo.Solver.Models.Results;
using DaldaVo.Solver.Models.Settings;
using DaldaVo.Solver.Models.Supports;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace DaldaVo.Solver.Models
{
    public abstract class Column
    {
        public Column(
            IEnumerable<LoadCase> loadCases,
            IEnumerable<LoadCombination> ulsLoadCombinations,
            IEnumerable<ISLSLoadCombination> slsLoadCombinations,
            IEnumerable<LoadCombination> alsLoadCombinations,
            IEnumerable<LoadCombination> fireLoadCombinations,
            IEnumerable<Support> supports,
            DesignSettings designSettings,
            FireSettings fireSettings
            )
        {
            LoadCases = loadCases ?? throw new ArgumentNullException(nameof(loadCases));
            ULSLoadCombinations = ulsLoadCombinations ?? throw new ArgumentNullException(nameof(ulsLoadCombinations));
            SLSLoadCombinations = slsLoadCombinations ?? throw new ArgumentNullException(nameof(slsLoadCombinations));
            FireLoadCombinations = fireLoadCombinations ?? throw new ArgumentNullException(nameof(fireLoadCombinations));
            ALSLoadCombinations = alsLoadCombinations ?? throw new ArgumentNullException(nameof(alsLoadCombinations));
            Supports = supports ?? throw new ArgumentNullException(nameof(supports));

            // Distinct uses exact double equality, so supports at 2.0 and 2.0000001 both pass.
            // Only exact repeats are rejected.
            if (supports.Select(item => item.Location).Distinct().Count() != supports.Count())
            {
                throw new ArgumentException("More than one support is placed in the same location", nameof(supports));
            }

            DesignSettings = designSettings ?? throw new ArgumentNullException(nameof(designSettings));
            FireSettings = fireSettings ?? throw new ArgumentNullException(nameof(fireSettings));
        }

        /// <summary>
        /// Support locations are unique, enforced in the constructor. The stability checks rely on
        /// this when they treat two restrained supports as being at two different points.
        /// </summary>
        public IEnumerable<Support> Supports { get; }

        public IEnumerable<LoadCase> LoadCases { get; }

        public IEnumerable<LoadCombination> ULSLoadCombinations { get; }

        public IEnumerable<ISLSLoadCombination> SLSLoadCombinations { get; }
        public IEnumerable<LoadCombination> ALSLoadCombinations { get; }

        public IEnumerable<LoadCombination> FireLoadCombinations { get; }

        public DesignSettings DesignSettings { get; }

        public FireSettings FireSettings { get; }
        /// <summary>
        /// Returns the loads of all load cases, taken at factor 1. Only the first SelfWeight found
        /// in load-case order is kept. For example, three cases that each hold a self weight leave
        /// just the one from the first case.
        /// </summary>
        internal IEnumerable<Load> GetAllLoads()
        {
            List<SelfWeight> SelfWeightsList;
            List<Load> loadscopy = new List<Load>();
            foreach (LoadCase loadCase in LoadCases)
            {
                loadscopy.AddRange(loadCase.GetCopyOfLoadsMultiplyedByFactor(1));
            }
            SelfWeightsList = loadscopy.Where((item) => item is SelfWeight).Cast<SelfWeight>().ToList();

            //Each column can only have one self weight because of this remove the rest
            foreach (SelfWeight extraSelfWeights in SelfWeightsList.Skip(1).ToList())
            {
                loadscopy.Remove(extraSelfWeights);
            }

            return loadscopy.AsReadOnly();
        }

        /// <summary>
        /// Spans the column from the smallest to the largest of all support locations and load
        /// x-coordinates. With supports at 0 and 6 and a load at 8 it returns (0, 8). With no
        /// supports and no loads it returns (0, 0).
        /// </summary>
        internal (double beamStartLocation, double BeamEndLocation) GetBeamLocation()
        {
            List<double> list = new List<double>();
            list.AddRange(Supports.Select(item => item.Location));
            list.AddRange(GetAllLoads().GetXCoordinates());
            list = list.Distinct().OrderBy(item => item).ToList();
            list.Sort();
            if (!list.Any())
            {
                list.Add(0);
            }
            return (list.First(), list.Last());
        }

        /// <summary>
        /// Picks the reference length and beam type for one section. If neither axis deflects, the
        /// section is Ignore. If only one axis deflects, that axis's result is returned as is, even
        /// when it is Ignore.
        /// </summary>
        internal (double referenceLength, BeamType beamType) GetReferenceLengthAndBeamType(SectionalForce sectionalForce)
        {
            if (sectionalForce.WeakAxisDeflection == 0 && sectionalForce.StrongAxisDeflection == 0)
                return (referenceLength: double.NaN, beamType: BeamType.Ignore);

            (double referenceLength, BeamType beamType) strongAxis = GetReferenceLengthAndBeamTypeStrongAxis(sectionalForce.Location);
            (double referenceLength, BeamType beamType) weakAxis = GetReferenceLengthAndBeamTypeWeakAxis(sectionalForce.Location);

            if (sectionalForce.WeakAxisDeflection != 0 && sectionalForce.StrongAxisDeflection == 0)
            {
                return weakAxis;
            }
            else if (sectionalForce.WeakAxisDeflection == 0 && sectionalForce.StrongAxisDeflection != 0)
            {
                return strongAxis;
            }

            BeamType beamType = BeamType.Unknown;

            // Both axes deflect from here on. An Ignore axis defers to the other one.
            if (strongAxis.beamType == BeamType.Ignore && weakAxis.beamType == BeamType.Ignore)
            {
                return (referenceLength: double.NaN, beamType: BeamType.Ignore);
            }

            if (strongAxis.beamType == BeamType.Ignore)
            {
                return weakAxis;
            }
            else if (weakAxis.beamType == BeamType.Ignore)
            {
                return strongAxis;
            }

            // The length and the type are chosen separately, so they may come from different axes.
            // For example, strong axis (6, Beam) and weak axis (4, Cantilever) give (4, Beam).
            double referenceLength = Math.Min(strongAxis.referenceLength, weakAxis.referenceLength);
            if (strongAxis.beamType == BeamType.Beam || weakAxis.beamType == BeamType.Beam)
                beamType = BeamType.Beam;
            else if (strongAxis.beamType == BeamType.Cantilever || weakAxis.beamType == BeamType.Cantilever)
                beamType = BeamType.Cantilever;

            return (referenceLength, beamType);
        }

        /// <summary>
        /// Throws if the strong axis is unstable. Otherwise it counts every support whose Z
        /// translation or rotation about Y is anything other than Free. More than two restraints in
        /// total means indeterminate: a clamp alone gives 2 and returns true, while a clamp plus a
        /// roller gives 3 and returns false.
        /// </summary>
        internal bool StrongAxisIsStaticallyDetermined()
        {

            if (!StrongAxisIsStable())
            {
                throw new Exception("Z-Axis is not stable");
            }

            var restrainedXTranslations = Supports.Count(item => item.ZAxisDeformation.Type != SupportConditionType.Free);
            var restrainedXRotations = Supports.Count(item => item.RotationAboutYAxis.Type != SupportConditionType.Free);

            if (restrainedXTranslations + restrainedXRotations > 2)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same rule for the weak axis, using Y translation and rotation about Z.
        /// </summary>
        internal bool WeakAxisIsStaticallyDetermined()
        {
            if (!WeakAxisIsStable())
            {
                throw new Exception("Y-Axis is not stable");
            }

            int restrainedYTranslations = Supports.Count(item => item.YAxisDeformation.Type != SupportConditionType.Free);
            int restrainedZRotations = Supports.Count(item => item.RotationAboutZAxis.Type != SupportConditionType.Free);

            if (restrainedYTranslations + restrainedZRotations > 2)
            {
                return false;
            }

            return true;
        }

        internal bool BothAxisIsStaticallyDetermined()
        {
            // The check short-circuits. The weak-axis check, and the exception it can throw, only
            // runs when the strong axis is determined.
            if (!StrongAxisIsStaticallyDetermined() || !WeakAxisIsStaticallyDetermined())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A model with no loads, or whose supports and loads all sit at one point, fails without a
        /// message. An unstable strong axis, weak axis or elongation fails with a message built
        /// from the three flags. Torsion is not checked here.
        /// </summary>
        protected virtual void ValidateModel()
        {
            if (GetAllLoads().Count() == 0 || GetColumnLength() == 0)
            {
                throw new CalculationErrorException();
            }
            if (!(StrongAxisIsStable() && WeakAxisIsStable() && ElongationIsStable()))
                throw new CalculationErrorException(CalculationErrorException.GenerateStabilityErrorMessage(StrongAxisIsStable(), WeakAxisIsStable(), ElongationIsStable()));
        }

        internal abstract double GetSelfWeight();

        /// <summary>
        /// Needs at least one support restraining Z translation. Rotation must also be held, either
        /// by a support restraining rotation about Y or by two or more Z-restrained supports, whose
        /// locations differ. One pinned support alone is unstable, and two pinned supports are
        /// stable.
        /// </summary>
        protected bool StrongAxisIsStable()
        {
            var restraintForTranslationExist = Supports.Any(item => item.ZAxisDeformation.Type != SupportConditionType.Free);
            var restraintForRotationExist = Supports.Any(item => item.RotationAboutYAxis.Type != SupportConditionType.Free) ||
            Supports.Count(item => item.ZAxisDeformation.Type != SupportConditionType.Free) > 1;
            var isSolvable = restraintForTranslationExist && restraintForRotationExist;
            return isSolvable;
        }

        protected bool WeakAxisIsStable()
        {
            var restraintForTranslationExist = Supports.Any(item => item.YAxisDeformation.Type != SupportConditionType.Free);
            var restraintForRotationExist = Supports.Any(item => item.RotationAboutZAxis.Type != SupportConditionType.Free) ||
                Supports.Count(item => item.YAxisDeformation.Type != SupportConditionType.Free) > 1;
            var isSolvable = restraintForTranslationExist && restraintForRotationExist;
            return isSolvable;
        }
        /// <summary>
        /// Elongation needs at least one support that restrains X translation.
        /// </summary>
        protected bool ElongationIsStable()
        {
            var restraintForElongationExist = Supports.Any(item => item.XAxisDeformation.Type != SupportConditionType.Free);
            return restraintForElongationExist;
        }

        protected bool TorsionIsStable()
        {
            var restraintForTorsionExist = Supports.Any(item => item.RotationAboutXAxis.Type != SupportConditionType.Free);
            return restraintForTorsionExist;
        }
        /// <summary>
        /// True only when all four combination lists, ULS, SLS, ALS and fire, are empty. Any single
        /// combination makes it false.
        /// </summary>
        protected bool CheckULSForAllLoads()
        {
            if (!(!ULSLoadCombinations.Any() && !SLSLoadCombinations.Any() && !ALSLoadCombinations.Any()) || FireLoadCombinations.Any())
                return false;
            return true;
        }

        /// <summary>
        /// Deflections are rounded to 10 decimals, so numerical noise such as 1e-12 counts as zero
        /// and does not trigger the check.
        /// </summary>
        protected bool CheckSLSForAllLoads(IEnumerable<SectionalForce> sectionalForces)
        {
            if (!CheckULSForAllLoads())
                return false;

            return sectionalForces.Any((item) => Math.Round(item.GetTotalDeflection(), 10) != 0);
        }

        /// <summary>
        /// Cancellation is checked once here and again before each load case. Results keep the
        /// order of LoadCases.
        /// </summary>
        protected IEnumerable<LoadCaseResult> SolveLoadCases(CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            List<LoadCaseResult> loadCaseResults = new List<LoadCaseResult>();
            foreach (LoadCase loadCase in LoadCases)
            {
                loadCaseResults.Add(SolveLoadCase(loadCase, cancellationToken));
            }
            return loadCaseResults.AsReadOnly();
        }

        public abstract ColumnResult Solve(CancellationToken cancellationToken = default);

        /// <summary>
        /// Each load case is analysed on its own loads at factor 1, through the subclass's
        /// first-order solver, and the result is paired with its case.
        /// </summary>
        private LoadCaseResult SolveLoadCase(LoadCase loadCase, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            SectionalForcesResults sectionalForcesResults = CalculateFirstOrderSectionalForces(loadCase.GetCopyOfLoadsMultiplyedByFactor(1), cancellationToken);

            LoadCaseResult loadCaseResult = new LoadCaseResult(loadCase, sectionalForcesResults);
            return loadCaseResult;
        }

        /// <summary>
        /// Same extent as GetBeamLocation, but it returns max minus min. Supports at 2 and 5 with a
        /// load at 7 give 5. A single point, or an empty model, gives 0.
        /// </summary>
        private double GetColumnLength()
        {
            List<double> list = new List<double>();
            list.AddRange(Supports.Select(item => item.Location));
            list.AddRange(GetAllLoads().GetXCoordinates());
            if (!list.Any())
            {
                return 0;
            }
            double columnLength = list.Max() - list.Min();
            return columnLength;
        }

        protected abstract SectionalForcesResults CalculateFirstOrderSectionalForces(IEnumerable<Load> loads, CancellationToken cancellationToken);

        /// <summary>
        /// Finds the nearest support whose Z translation is exactly Fixed at or before the
        /// location, and the nearest at or after it. Other non-Free restraint types are not counted
        /// here, unlike in the stability checks.
        /// </summary>
        private (double referenceLength, BeamType beamType) GetReferenceLengthAndBeamTypeStrongAxis(double location)
        {
            double? lastSupportBeforeStart = Supports.Where(item => item.ZAxisDeformation.Type == SupportConditionType.Fixed && item.Location <= location).OrderBy(item => item.Location).LastOrDefault()?.Location;
            double? firstSupportAfterStart = Supports.Where(item => item.ZAxisDeformation.Type == SupportConditionType.Fixed && item.Location >= location).OrderBy(item => item.Location).FirstOrDefault()?.Location;

            BeamType beamType = BeamType.Beam;
            (double beamStartLocation, double BeamEndLocation) = GetBeamLocation();

            // A missing support on either side falls back to the column end and makes the section
            // a cantilever.
            if (!lastSupportBeforeStart.HasValue)
            {
                lastSupportBeforeStart = beamStartLocation;
                beamType = BeamType.Cantilever;
            }

            if (!firstSupportAfterStart.HasValue)
            {
                firstSupportAfterStart = BeamEndLocation;
                beamType = BeamType.Cantilever;
            }

            double referenceLength;

            // Both bounds are equal when the location sits on a fixed support, or when every bound
            // falls back to the same point. Such a section is Ignore with NaN length, and Ignore
            // overrides Cantilever.
            if (lastSupportBeforeStart == firstSupportAfterStart)
            {
                referenceLength = double.NaN;
                beamType = BeamType.Ignore;
            }
            else
            {
                referenceLength = (double)firstSupportAfterStart - (double)lastSupportBeforeStart;
            }

            // A cantilever's length is doubled. With fixed supports at 0 and 6 and the column
            // ending at 8, location 7 gives (8 − 6) × 2 = 4 as a Cantilever, and location 3 gives
            // 6 as a Beam.
            if (beamType == BeamType.Cantilever) referenceLength *= 2;

            return (referenceLength, beamType);
        }

        /// <summary>
        /// Mirrors the strong-axis version, using supports whose Y translation is Fixed.
        /// </summary>
        private (double referenceLength, BeamType beamType) GetReferenceLengthAndBeamTypeWeakAxis(double location)
        {
            double? lastSupportBeforeStart = Supports.Where(item => item.YAxisDeformation.Type == SupportConditionType.Fixed && item.Location <= location).OrderBy(item => item.Location).LastOrDefault()?.Location;
            double? firstSupportAfterStart = Supports.Where(item => item.YAxisDeformation.Type == SupportConditionType.Fixed && item.Location >= location).OrderBy(item => item.Location).FirstOrDefault()?.Location;

            BeamType beamType = BeamType.Beam;

            (double beamStartLocation, double BeamEndLocation) = GetBeamLocation();

            if (!lastSupportBeforeStart.HasValue)
            {
                lastSupportBeforeStart = beamStartLocation;
                beamType = BeamType.Cantilever;
            }

            if (!firstSupportAfterStart.HasValue)
            {
                firstSupportAfterStart = BeamEndLocation;
                beamType = BeamType.Cantilever;
            }

            double referenceLength;
            if (lastSupportBeforeStart == firstSupportAfterStart)
            {
                referenceLength = double.NaN;
                beamType = BeamType.Ignore;
            }
            else
            {
                referenceLength = (double)firstSupportAfterStart - (double)lastSupportBeforeStart;
            }

            if (beamType == BeamType.Cantilever) referenceLength *= 2;

            return (referenceLength, beamType);
        }

    }
}
