namespace BelveZa.Concrete.BendingMomentCapacity.Library.Services
{
    /// <summary>
    /// Wraps two IMomentCurvatureService factories and keeps the first result that is not
    /// degenerate. If the primary service throws, returns EI &lt;= 0 or a neutral axis depth that is
    /// essentially zero (signs of a failed or trivial calculation), the secondary service
    /// is used instead.
    /// </summary>
    internal class MomentCurvatureService_WithFallBack : IMomentCurvatureService
    {
        private readonly IMomentCurvatureService _solver;

        public MomentCurvatureService_WithFallBack(
            Func<IMomentCurvatureService> primary,
            Func<IMomentCurvatureService> secondary)
        {
            // Any exception from the primary factory or from the degeneracy check is swallowed, so
            // only the secondary factory's failure can escape this constructor.
            try
            {
                IMomentCurvatureService primaryResult = primary();
                if (!IsDegenerate(primaryResult))
                {
                    _solver = primaryResult;
                    return;
                }
            }
            catch (Exception)
            {
                // Fall through to secondary
            }
            // The secondary result is used as is, without the degeneracy check applied to the
            // primary.
            _solver = secondary();
        }

        private static bool IsDegenerate(IMomentCurvatureService solver)
        {
            // EI of zero or below counts as degenerate, so a primary with EI = 0 is replaced.
            if (solver.EI <= 0) return true;
            double naDepth = solver.ConcreteSectionCalculator.GetNeutralAxisDepth();
            double sectionDepth = solver.ConcreteSectionCalculator.GetTotalRotatedConcreteSectionDepth();
            // A neutral axis depth within 0.01% of the section depth from the top is treated as a failed search.
            return naDepth <= sectionDepth * 0.0001;
        }

        /// <summary>
        /// All members forward to the one solver chosen at construction; it is never re-chosen
        /// afterwards.
        /// </summary>
        public double EI => _solver.EI;
        public ConcreteSectionCalculator ConcreteSectionCalculator => _solver.ConcreteSectionCalculator;
        public double Curvature => _solver.Curvature;
        public double EpsilonC => _solver.EpsilonC;
    }
}
