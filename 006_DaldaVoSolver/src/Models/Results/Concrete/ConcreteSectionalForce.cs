/*
 * A sectional force at one location, extended with two concrete-only value pairs: the design shear
 * force and the deflection from shrinkage, each for the strong and weak axis. One constructor
 * copies the ten base values out of an existing SectionalForce and chains to the full constructor,
 * which passes them on to the base and stores the four extras.
 */
namespace DaldaVo.Solver.Models.Results.Concrete
{
    public partial class ConcreteSectionalForce : SectionalForce
    {
        /// <summary>
        /// Only values are copied, and the source object is not kept. The extension helpers for
        /// interpolating, scaling and adding build plain SectionalForce objects, so the four extra
        /// values here are not carried through those operations.
        /// </summary>
        internal ConcreteSectionalForce(SectionalForce sectionalForce, double strongAxisDesignShearForce, double weakAxisDesignShearForce, double strongAxisDeflectionFromShrinkage, double weakAxisDeflectionFromShrinkage) : this(sectionalForce.Location, sectionalForce.NormalForce, sectionalForce.StrongAxisShearForce, sectionalForce.StrongAxisBendingMoment, sectionalForce.StrongAxisRotation, sectionalForce.StrongAxisDeflection, sectionalForce.WeakAxisShearForce, sectionalForce.WeakAxisBendingMoment, sectionalForce.WeakAxisRotation, sectionalForce.WeakAxisDeflection, strongAxisDesignShearForce, weakAxisDesignShearForce, strongAxisDeflectionFromShrinkage, weakAxisDeflectionFromShrinkage)
        {
        }

        /// <summary>
        /// Parameter order follows the base: location, normal force, then shear, moment, rotation
        /// and deflection for the strong axis, then the same for the weak axis. The four extras
        /// come last and are stored without checks.
        /// </summary>
        internal ConcreteSectionalForce(double location, double normalForce, double strongAxisShearForce, double strongAxisBendingMoment, double strongAxisRotation, double strongAxisDeflection, double weakAxisShearForce, double weakAxisBendingMoment, double weakAxisRotation, double weakAxisDeflection, double strongAxisDesignShearForce, double weakAxisDesignShearForce, double strongAxisDeflectionFromShrinkage, double weakAxisDeflectionFromShrinkage) : base(location, normalForce, strongAxisShearForce, strongAxisBendingMoment, strongAxisRotation, strongAxisDeflection, weakAxisShearForce, weakAxisBendingMoment, weakAxisRotation, weakAxisDeflection)
        {
            StrongAxisDesignShearForce = strongAxisDesignShearForce;
            WeakAxisDesignShearForce = weakAxisDesignShearForce;
            StrongAxisDeflectionFromShrinkage = strongAxisDeflectionFromShrinkage;
            WeakAxisDeflectionFromShrinkage = weakAxisDeflectionFromShrinkage;
        }

        public double StrongAxisDeflectionFromShrinkage { get; }

        public double WeakAxisDeflectionFromShrinkage { get; }

        public double StrongAxisDesignShearForce { get; }

        public double WeakAxisDesignShearForce { get; }
    }
}
