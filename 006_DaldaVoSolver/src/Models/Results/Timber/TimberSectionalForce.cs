namespace DaldaVo.Solver.Models.Results.Timber
{
    public partial class TimberSectionalForce : SectionalForce
    {
        /// <summary>
        /// Copies every base value of the given force and adds the long-term deflections for both
        /// axes.
        /// </summary>
        internal TimberSectionalForce(SectionalForce sectionalForce, double strongDeflectionFromLongTermEffects, double weakDeflectionFromLongTermEffects) : this(sectionalForce.Location, sectionalForce.NormalForce, sectionalForce.StrongAxisShearForce, sectionalForce.StrongAxisBendingMoment, sectionalForce.StrongAxisRotation, sectionalForce.StrongAxisDeflection, sectionalForce.WeakAxisShearForce, sectionalForce.WeakAxisBendingMoment, sectionalForce.WeakAxisRotation, sectionalForce.WeakAxisDeflection, strongDeflectionFromLongTermEffects, weakDeflectionFromLongTermEffects)
        {
        }

        public double StrongDeflectionFromLongTermEffects { get;}
        public double WeakDeflectionFromLongTermEffects { get; }
    }
}
