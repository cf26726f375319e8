/*
 * A sectional force at one location, extended with deflection from long-term effects for the
 * strong and weak axis. One constructor copies the ten base values out of an existing
 * SectionalForce and chains to the full constructor, which passes them to the base and stores the
 * two extras.
 */
namespace DaldaVo.Solver.Models.Results.Timber
{
    public partial class TimberSectionalForce : SectionalForce
    {
        /// <summary>
        /// Only values are copied from the source force. The extension helpers for interpolating,
        /// scaling and adding return plain SectionalForce objects, so these long-term deflections
        /// are not carried through them.
        /// </summary>
        internal TimberSectionalForce(SectionalForce sectionalForce, double strongDeflectionFromLongTermEffects, double weakDeflectionFromLongTermEffects) : this(sectionalForce.Location, sectionalForce.NormalForce, sectionalForce.StrongAxisShearForce, sectionalForce.StrongAxisBendingMoment, sectionalForce.StrongAxisRotation, sectionalForce.StrongAxisDeflection, sectionalForce.WeakAxisShearForce, sectionalForce.WeakAxisBendingMoment, sectionalForce.WeakAxisRotation, sectionalForce.WeakAxisDeflection, strongDeflectionFromLongTermEffects, weakDeflectionFromLongTermEffects)
        {
        }

        /// <summary>
        /// The two extra values are stored without any range check.
        /// </summary>
        internal TimberSectionalForce(double location, double normalForce, double strongAxisShearForce, double strongAxisBendingMoment, double strongAxisRotation, double strongAxisDeflection, double weakAxisShearForce, double weakAxisBendingMoment, double weakAxisRotation, double weakAxisDeflection, double strongDeflectionFromLongTermEffects, double weakDeflectionFromLongTermEffects) : base(location, normalForce, strongAxisShearForce, strongAxisBendingMoment, strongAxisRotation, strongAxisDeflection, weakAxisShearForce, weakAxisBendingMoment, weakAxisRotation, weakAxisDeflection)
        {
            StrongDeflectionFromLongTermEffects = strongDeflectionFromLongTermEffects;
            WeakDeflectionFromLongTermEffects = weakDeflectionFromLongTermEffects;
        }

        public double StrongDeflectionFromLongTermEffects { get;}
        public double WeakDeflectionFromLongTermEffects { get; }
    }
}
