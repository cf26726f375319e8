/*
 * Selects and runs the size factor kh for a timber section. The static factory picks a subclass
 * from the section shape and material type. The base constructor stores the inputs and then calls
 * the virtual Calculate. Each rectangular subclass first calls the base Calculate, which sets the
 * depth h from the load type, and then derives kh from h in millimetres. Circular sections skip h
 * and keep kh at 1.
 */
using BelveZa.Timber.Library.Models.Material;
using BelveZa.Timber.Library.Models.TimberSection;

namespace BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties
{
    public abstract class Eq_kh
    {
        /// <summary>
        /// Returns null when no formula applies: a rectangular section whose material is not solid
        /// timber, glulam or LVL, or a section that is neither rectangular nor circular. Example: a
        /// rectangular plywood section yields null.
        /// </summary>
        public static Eq_kh? GetEq_kh(ITimberSection timberSection, TimberMaterial timberMaterial, Enums.LoadType loadType)
        {
            if (timberSection is RectangularTimberSection)
            {
                if (timberMaterial.Type == Enums.MaterialType.SolidTimber)
                {
                    // EN 1995-1-1: Section 3.3: 3.1
                    return new Eq3_1_kh(timberSection, timberMaterial, loadType);
                }
                else if (timberMaterial.Type == Enums.MaterialType.GluedLaminatedTimber)
                {
                    // EN 1995-1-1: Section 3.3: 3.2
                    return new Eq3_2_kh(timberSection, timberMaterial, loadType);
                }
                else if (timberMaterial.Type == Enums.MaterialType.LVL)
                {
                    // EN 1995-1-1: Section 3.3: 3.3
                    return new Eq3_3_kh(timberSection, timberMaterial, loadType);
                }
            }
            else if (timberSection is CircularTimberSection)
            {
                return new Eq_khCircularSection(timberSection, timberMaterial, loadType);
            }

            return null;
        }

        /// <summary>
        /// Starts as NaN; the rectangular subclasses also set NaN when the material falls outside
        /// their formula.
        /// </summary>
        public virtual double kh { get; private protected set; } = double.NaN;

        /// <summary>
        /// Calculate is virtual and runs inside this constructor, before any subclass constructor
        /// body. Overrides may therefore rely only on the three properties set here, and the
        /// rectangular checks in the subclass constructors run after kh is already computed.
        /// </summary>
        protected Eq_kh(ITimberSection timberSection, TimberMaterial timberMaterial, Enums.LoadType loadType)
        {
            TimberSection = timberSection;
            TimberMaterial = timberMaterial;
            LoadType = loadType;

            if (TimberMaterial == null) throw new System.Exception("TimberMaterial is not set");

            Calculate();
        }

        public ITimberSection TimberSection { get; }
        public TimberMaterial TimberMaterial { get; }
        public Enums.LoadType LoadType { get; }
        public double h { get; private protected set; }

        /// <summary>
        /// h is the dimension the size effect acts on: the larger side for tension, the width for
        /// weak-axis bending and the height for strong-axis bending. Example: a 0.09 × 0.2 m
        /// section in tension gets h = 0.2.
        /// </summary>
        protected virtual void Calculate()
        {
            var rectangularSection = TimberSection as RectangularTimberSection;

            if (rectangularSection != null)
            {
                switch (LoadType)
                {
                    case Enums.LoadType.Tension:
                        h = Math.Max(rectangularSection.Height, rectangularSection.Width);
                        break;
                    case Enums.LoadType.WeakAxisBending:
                        h = rectangularSection.Width;
                        break;
                    case Enums.LoadType.StrongAxisBending:
                        h = rectangularSection.Height;
                        break;
                    default:
                        // Any other load type throws; because this runs from the constructor, no
                        // object is created.
                        throw new System.Exception($"Unknown load type - {LoadType}");
                }
            }
            else
            {
                // Non-rectangular sections, or a null section, get h = NaN.
                h = double.NaN;
            }
        }
    }
}
