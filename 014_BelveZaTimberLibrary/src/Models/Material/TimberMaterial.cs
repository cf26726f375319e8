/*
 * Stores the characteristic strengths, stiffnesses and densities of a timber material. At
 * construction it derives a missing G0k and the 20-fractile values through Eq2_4_f20 and
 * Eq2_5_S20. LVL has its own constructor with separate edge and flat bending and shear strengths,
 * while every other type uses single fmk and fvk values; each constructor throws if given the
 * other kind of type. Calculate runs last in both constructors, after every input is stored,
 * because it reads them. GetBendingStrength and GetShearStrength choose between characteristic and
 * 20-fractile values and between axes, and return a LaTeX symbol with the value.
 */
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.EN1995_1_2.Section2_MaterialProperties;

namespace BelveZa.Timber.Library.Models.Material
{
    /// <summary>
    /// Timber material object to be used for a timber member.
    /// English - Swedish explanations can be found here: https://www.byggtjanst.se/utveckla-verksamhet/anvisningar-i-manader-och-forslag-nr-101-150/byggmannaanvisning-nr-111-eurokoder/b4--material/b41--monteringsorgan/
    /// </summary>
    public class TimberMaterial : ICloneable
    {
        /// <summary>
        /// Constructor for every type except LVL; fmkEdge, fmkFlat, fvkEdge and fvkFlat stay 0 and
        /// their 20-fractile values are not computed.
        /// </summary>
        public TimberMaterial(string name, MaterialType type, double fmk, double ft0k, double fc0k, double fvk, double E0, double E0k, double G0,
              double rho_Mean, double rho_k, double G0k = double.NaN, double ft90k = double.NaN, double fc90k = double.NaN)
        {
            Name = name;
            Type = type;
            this.fmk = fmk;


            this.ft0k = ft0k;
            this.fc0k = fc0k;
            this.fvk = fvk;
            this.E0 = E0;
            this.E0k = E0k;
            this.G0 = G0;


            // A G0k not given here is set by Calculate to E0k / 16.
            if (!double.IsNaN(G0k)) this.G0k = G0k;
            // ft90k and fc90k default to NaN when not given, and Calculate then leaves ft90k20 and
            // fc90k20 as NaN too.
            this.ft90k = ft90k;

            this.fc90k = fc90k;


            this.rho_Mean = rho_Mean;
            this.rho_k = rho_k;

            // The type check runs after the fields are set but before Calculate, so a wrong type
            // throws before any value is derived.
            if (type == MaterialType.LVL) throw new Exception($"Material type {type} uses other constructor.");

            Calculate();
        }

        /// <summary>
        /// Constructor for LVL only; fmk and fvk stay 0 and fmk20 and fvk20 are not computed, so
        /// the strength getters read the edge and flat values instead.
        /// </summary>
        public TimberMaterial(string name, MaterialType type, double fmkEdge, double fmkFlat, double ft0k, double fc0k, double fvkEdge, double fvkFlat, double E0, double E0k, double G0,
               double rho_Mean, double rho_k, double G0k = double.NaN, double ft90k = double.NaN, double fc90k = double.NaN)
        {
            Name = name;
            Type = type;
            this.fmkEdge = fmkEdge;
            this.fmkFlat = fmkFlat;

            this.ft0k = ft0k;
            this.fc0k = fc0k;
            this.fvkEdge = fvkEdge;
            this.fvkFlat = fvkFlat;
            this.E0 = E0;
            this.E0k = E0k;
            this.G0 = G0;


            // As in the other constructor, a NaN G0k leaves the property at 0 for Calculate to
            // replace with E0k / 16.
            if (!double.IsNaN(G0k)) this.G0k = G0k;
            this.ft90k = ft90k;

            this.fc90k = fc90k;


            this.rho_Mean = rho_Mean;
            this.rho_k = rho_k;

            if (type != MaterialType.LVL) throw new Exception($"Material type {type} uses other constructor.");

            Calculate();
        }

        public string Name { get; }
        public MaterialType Type { get; }
        public double fmk { get; }
        public double fmkEdge { get; }
        public double fmkFlat { get; }
        public double ft0k { get; }
        public double ft90k { get; }
        public double fc0k { get; }
        public double fc90k { get; }
        public double fvk { get; }
        public double fvkEdge { get; }
        public double fvkFlat { get; }
        public double E0 { get; }
        public double E0k { get; }
        /// <summary>
        /// Shear modulus G90(or 90°).
        /// </summary>
        public double G0 { get; }
        public double rho_Mean { get; }
        public double rho_k { get; }
        /// <summary>
        /// Shear modulus G90k(or 90°k). Denoted Gv,k in the older standards.
        /// </summary>
        public double G0k { get; private set; }
        public double fmk20 { get; private set; }
        public double fmkEdge20 { get; private set; }
        public double fmkFlat20 { get; private set; }
        public double fvk20 { get; private set; }
        public double fvkEdge20 { get; private set; }
        public double fvkFlat20 { get; private set; }
        public double ft0k20 { get; private set; }
        public double ft90k20 { get; private set; }
        public double fc0k20 { get; private set; }
        public double fc90k20 { get; private set; }
        public double E0k20 { get; private set; }
        /// <summary>
        /// Shear modulus G90k20 (or 90°k20). Denoted Gv,k in the older standards.
        /// </summary>
        public double G0k20 { get; private set; }
        /// <summary>
        /// Rebuilds the material through the constructor that matches its type, so the derived
        /// values are recomputed from the stored inputs.
        /// </summary>
        public TimberMaterial Clone()
        {
            TimberMaterial returnValue;

            if (Type == MaterialType.LVL)
            {
                // Passing the stored G0k keeps the given or derived value.
                returnValue = new TimberMaterial(Name, Type, fmkEdge, fmkFlat, ft0k, fc0k, fvkEdge, fvkFlat, E0, E0k, G0, rho_Mean, rho_k, G0k, ft90k, fc90k);
            }
            else
            {
                // The edge and flat strengths are not passed, so they stay 0 in the copy, just as
                // in the source.
                returnValue = new TimberMaterial(Name, Type, fmk, ft0k, fc0k, fvk, E0, E0k, G0, rho_Mean, rho_k, G0k, ft90k, fc90k);
            }

            return returnValue;
        }

        /// <summary>
        /// Glulam and LVL take a declared G0k; other types leave it to be derived from E0k.
        /// </summary>
        public static bool UsesDeclaredG0k(MaterialType type) => type is MaterialType.GluedLaminatedTimber or MaterialType.LVL;

        /// <summary>
        /// Returns the edge value for the strong axis and the flat value for the weak axis; non-LVL
        /// types give fmk or fmk20 on both axes and differ only in the tag. For example, LVL on the
        /// weak axis with get20Fractile gives fmkFlat20, tagged f_{m,k,Flat,20}.
        /// </summary>
        public (double value, string tag) GetBendingStrength(bool isStrongAxis = true, bool get20Fractile = false)
        {
            var initial = GetMaterialBendingStrength(get20Fractile);
            var f_Type_K = "f_{m,k}";

            if (get20Fractile) f_Type_K = "f_{m,k,20}";

            if (isStrongAxis)
            {
                if (Type == MaterialType.LVL) f_Type_K = "f_{m,k,Edge}";
                // This runs after the line above, so when both conditions hold the Edge,20 tag
                // replaces the plain Edge tag.
                if (Type == MaterialType.LVL & get20Fractile) f_Type_K = "f_{m,k,Edge,20}";

                return (initial.f_Edge, f_Type_K);
            }
            else
            {
                if (Type == MaterialType.LVL) f_Type_K = "f_{m,k,Flat}";
                if (Type == MaterialType.LVL & get20Fractile) f_Type_K = "f_{m,k,Flat,20}";

                return (initial.f_Flat, f_Type_K);
            }
        }

        /// <summary>
        /// Mirrors GetBendingStrength for shear: for LVL the strong axis gives fvkEdge or fvkEdge20
        /// and the weak axis gives fvkFlat or fvkFlat20, while other types give fvk or fvk20 on
        /// both axes.
        /// </summary>
        public (double value, string tag) GetShearStrength(bool isStrongAxis = true, bool get20Fractile = false)
        {
            var initial = GetMaterialShearStrength(get20Fractile);
            var f_Type_K = "f_{v,k}";

            if (get20Fractile) f_Type_K = "f_{v,k,20}";

            if (isStrongAxis)
            {
                if (Type == MaterialType.LVL) f_Type_K = "f_{v,k,Edge}";
                if (Type == MaterialType.LVL & get20Fractile) f_Type_K = "f_{v,k,Edge,20}";

                return (initial.f_Edge, f_Type_K);
            }
            else
            {
                if (Type == MaterialType.LVL) f_Type_K = "f_{v,k,Flat}";
                if (Type == MaterialType.LVL & get20Fractile) f_Type_K = "f_{v,k,Flat,20}";

                return (initial.f_Flat, f_Type_K);
            }
        }

        /// <summary>
        /// The explicit interface member forwards to the typed Clone, so both paths return a
        /// freshly rebuilt object.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// The only place the 20-fractile properties are set; their private setters are written
        /// nowhere else.
        /// </summary>
        private void Calculate()
        {
            // When not given, shear stiffness comes from E0k, e.g. E0k = 8000 gives G0k = 500. It must be set
            // before G0k20 is computed at the end.
            if (G0k == 0) G0k = E0k / 16;

            // Only the strengths that the active constructor filled are converted: edge and flat
            // ones for LVL, single fmk and fvk for the rest.
            if (Type == MaterialType.LVL)
            {
                var fmkEdge20 = new Eq2_4_f20(fmkEdge, Type);
                this.fmkEdge20 = fmkEdge20.f20;
                var fmkFlat20 = new Eq2_4_f20(fmkFlat, Type);
                this.fmkFlat20 = fmkFlat20.f20;

                var fvkEdge20 = new Eq2_4_f20(fvkEdge, Type);
                this.fvkEdge20 = fvkEdge20.f20;
                var fvkFlat20 = new Eq2_4_f20(fvkFlat, Type);
                this.fvkFlat20 = fvkFlat20.f20;
            }
            else
            {
                var fmk20 = new Eq2_4_f20(fmk, Type);
                this.fmk20 = fmk20.f20;

                var fvk20 = new Eq2_4_f20(fvk, Type);
                this.fvk20 = fvk20.f20;
            }

            // Tension and compression strengths may be NaN; these skip the equation, and their
            // 20-fractile value stays NaN.
            if (!double.IsNaN(ft0k))
            {
                var ft0k20 = new Eq2_4_f20(ft0k, Type);
                this.ft0k20 = ft0k20.f20;
            }
            else
            {
                ft0k20 = double.NaN;
            }

            if (!double.IsNaN(fc0k))
            {
                var fc0k20 = new Eq2_4_f20(fc0k, Type);
                this.fc0k20 = fc0k20.f20;
            }
            else
            {
                fc0k20 = double.NaN;
            }

            if (!double.IsNaN(fc90k))
            {
                var fc90k20 = new Eq2_4_f20(fc90k, Type);
                this.fc90k20 = fc90k20.f20;
            }
            else
            {
                fc90k20 = double.NaN;
            }

            if (!double.IsNaN(ft90k))
            {
                var ft90k20 = new Eq2_4_f20(ft90k, Type);
                this.ft90k20 = ft90k20.f20;
            }
            else
            {
                ft90k20 = double.NaN;
            }

            // Unlike the strengths, E0k and G0k have no NaN check and go through the stiffness
            // equation Eq2_5_S20 rather than the strength one.
            var E0k20 = new Eq2_5_S20(E0k, Type);
            this.E0k20 = E0k20.S20;

            var G0k20 = new Eq2_5_S20(G0k, Type);
            this.G0k20 = G0k20.S20;
        }

        /// <summary>
        /// The isFire flag receives get20Fractile from the getters and selects the 20-fractile
        /// values; for non-LVL types both tuple elements are the same value.
        /// </summary>
        private (double f_Edge, double f_Flat) GetMaterialBendingStrength(bool isFire)
        {
            if (isFire)
            {
                if (Type == MaterialType.LVL) return (fmkEdge20, fmkFlat20);

                return (fmk20, fmk20);
            }
            else
            {
                if (Type == MaterialType.LVL) return (fmkEdge, fmkFlat);

                return (fmk, fmk);
            }
        }

        private (double f_Edge, double f_Flat) GetMaterialShearStrength(bool isFire)
        {
            if (isFire)
            {
                if (Type == MaterialType.LVL) return (fvkEdge20, fvkFlat20);

                return (fvk20, fvk20);
            }
            else
            {
                if (Type == MaterialType.LVL) return (fvkEdge, fvkFlat);

                return (fvk, fvk);
            }
        }
    }
}
