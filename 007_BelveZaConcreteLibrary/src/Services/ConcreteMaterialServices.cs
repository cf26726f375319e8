/*
 * Supplies a fixed catalogue of concrete materials and picks subsets of it, either by design code
 * or by name. Each material is a get-only property created once per service instance. The lists
 * returned by All and GetAll are built fresh on each call but hold those same material instances.
 * GetAll chooses a list by DesignCode, All joins both name families, and GetConcreteMaterial
 * searches All by a case-insensitive name.
 */
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models.Material;

namespace BelveZa.Concrete.Library.Services
{
    public class ConcreteMaterialServices
    {
        /// <summary>
        /// Returns all 27 materials: the 18 C-named entries followed by the 9 B-named ones. A new
        /// list is created on every read, so a caller that adds or removes items changes only its
        /// own copy and not the catalogue.
        /// </summary>
        public List<ConcreteMaterial> All
        {
            get
            {
                var list = new List<ConcreteMaterial>()
                {
                    // Siliceous Aggregates       
                    C12,
                    C16,
                    C20,
                    C25,
                    C28,
                    C30,
                    C32,
                    C35,
                    C40,
                    C45,
                    C50,
                    C54,
                    C55,
                    C58,
                    C60,
                    C70,
                    C80,
                    C90,

                    B20,
                    B25,
                    B30,
                    B35,
                    B45,
                    B55,
                    B65,
                    B75,
                    B85,
                };
                return list;
            }
        }

        /// <summary>
        /// Maps a design code to its material list. EuroCode and EuroCodeDKNA share 14 C-named
        /// entries, EuroCodeSSNA adds C28, C32, C54 and C58 for 18, and EuroCodeNONA gets only the
        /// 9 B-named entries. Any other value throws a plain Exception.
        /// </summary>
        public List<ConcreteMaterial> GetAll(DesignCode designCode)
        {
            // Both codes take this branch and receive the same list, which leaves out C28, C32,
            // C54 and C58.
            if (designCode == DesignCode.EuroCode || designCode == DesignCode.EuroCodeDKNA)
            {
                var list = new List<ConcreteMaterial>()
                {
                    C12,
                    C16,
                    C20,
                    C25,
                    C30,
                    C35,
                    C40,
                    C45,
                    C50,
                    C55,
                    C60,
                    C70,
                    C80,
                    C90,
                };
                return list;
            }
            else if (designCode == DesignCode.EuroCodeSSNA)
            {
                // These 18 entries are in the same order as the C-named part of All, so they match
                // the first 18 items of All one for one.
                var list = new List<ConcreteMaterial>()
                {
                    C12,
                    C16,
                    C20,
                    C25,
                    C28,
                    C30,
                    C32,
                    C35,
                    C40,
                    C45,
                    C50,
                    C54,
                    C55,
                    C58,
                    C60,
                    C70,
                    C80,
                    C90,
                };
                return list;
            }
            else if (designCode == DesignCode.EuroCodeNONA)
            {
                // Only the B-named entries; no C-named material is returned for this code.
                var list = new List<ConcreteMaterial>()
                {
                    B20,
                    B25,
                    B30,
                    B35,
                    B45,
                    B55,
                    B65,
                    B75,
                    B85,
                };
                return list;
            }
            else
            {
                // Reached for any DesignCode member other than the four handled above.
                throw new Exception("Unknown design code");
            }
        }

        /// <summary>
        /// Compares lower-cased names, so "c25" and "C25" both find C25, and "B20" finds the
        /// B-named entry because All holds both families. When nothing matches, Find returns null.
        /// A null name throws NullReferenceException once the lambda calls ToLower on it. Each call
        /// rebuilds the 27-item list through All.
        /// </summary>
        public ConcreteMaterial GetConcreteMaterial(string name)
        {
            // ToLower follows the current culture, so the match uses that culture's casing rules.
            var item = All.Find(item => item.Name.ToLower() == name.ToLower());
            return item;
        }

        // Siliceous Aggregates
        public ConcreteMaterial C12 { get; } = new ConcreteMaterial("C12", 12 * Math.Pow(10, 6), CementClass.ClassN, 0.032, ConcreteAggregates.Siliceous, false);
        /// <summary>
        /// Each entry passes its name, the number in the name times 10^6 (C16 gives 16 × 1,000,000
        /// = 16,000,000), and the same four remaining arguments. Property initializers run once,
        /// when the service is constructed.
        /// </summary>
        public ConcreteMaterial C16 { get; } = new ConcreteMaterial("C16", 16 * Math.Pow(10, 6), CementClass.ClassN, 0.032, ConcreteAggregates.Siliceous, false);
        public ConcreteMaterial C20 { get; } = new ConcreteMaterial("C20", 20 * Math.Pow(10, 6), CementClass.ClassN, 0.032, ConcreteAggregates.Siliceous, false);
        public ConcreteMaterial C25 { get; } = new ConcreteMaterial("C25", 25 * Math.Pow(10, 6), CementClass.ClassN, 0.032, ConcreteAggregates.Siliceous, false);
        public ConcreteMaterial C28 { get; } = new ConcreteMaterial("C28", 28 * Math.Pow(10, 6), CementClass.ClassN, 0.032, ConcreteAggregates.Siliceous, false);
        public ConcreteMaterial C30 { get; } = new ConcreteMaterial("C30", 30 * Math.Pow(10, 6), CementClass.ClassN, 0.032, ConcreteAggregates.Siliceous, false);
        public ConcreteMaterial C32 { get; } = new ConcreteMaterial("C32", 32 * Math.Pow(10, 6), CementClass.ClassN, 0.032, ConcreteAggregates.Siliceous, false);
        public ConcreteMaterial C35 { get; } = new ConcreteMaterial("C35", 35 * Math.Pow(10, 6), CementClass.ClassN, 0.032, ConcreteAggregates.Siliceous, false);
        public ConcreteMaterial C40 { get; } = new ConcreteMaterial("C40", 40 * Math.Pow(10, 6), CementClass.ClassN, 0.032, ConcreteAggregates.Siliceous, false);
        public ConcreteMaterial C45 { get; } = new ConcreteMaterial("C45", 45 * Math.Pow(10, 6), CementClass.ClassN, 0.032, ConcreteAggregates.Siliceous, false);
        public ConcreteMaterial C50 { get; } = new ConcreteMaterial("C50", 50 * Math.Pow(10, 6), CementClass.ClassN, 0.032, ConcreteAggregates.Siliceous, false);
        public ConcreteMaterial C54 { get; } = new ConcreteMaterial("C54", 54 * Math.Pow(10, 6), CementClass.ClassN, 0.032, ConcreteAggregates.Siliceous, false);
        public ConcreteMaterial C55 { get; } = new ConcreteMaterial("C55", 55 * Math.Pow(10, 6), CementClass.ClassN, 0.032, ConcreteAggregates.Siliceous, false);
        public ConcreteMaterial C58 { get; } = new ConcreteMaterial("C58", 58 * Math.Pow(10, 6), CementClass.ClassN, 0.032, ConcreteAggregates.Siliceous, false);
        public ConcreteMaterial C60 { get; } = new ConcreteMaterial("C60", 60 * Math.Pow(10, 6), CementClass.ClassN, 0.032, ConcreteAggregates.Siliceous, false);
        public ConcreteMaterial C70 { get; } = new ConcreteMaterial("C70", 70 * Math.Pow(10, 6), CementClass.ClassN, 0.032, ConcreteAggregates.Siliceous, false);
        public ConcreteMaterial C80 { get; } = new ConcreteMaterial("C80", 80 * Math.Pow(10, 6), CementClass.ClassN, 0.032, ConcreteAggregates.Siliceous, false);
        public ConcreteMaterial C90 { get; } = new ConcreteMaterial("C90", 90 * Math.Pow(10, 6), CementClass.ClassN, 0.032, ConcreteAggregates.Siliceous, false);

        /// <summary>
        /// The B-named entries use the same argument pattern as the C-named ones, so B20 and C20
        /// differ only in their name string. B45 gives 45 × 10^6 = 45,000,000.
        /// </summary>
        public ConcreteMaterial B20 { get; } = new ConcreteMaterial("B20", 20 * Math.Pow(10, 6), CementClass.ClassN, 0.032, ConcreteAggregates.Siliceous, false);
        public ConcreteMaterial B25 { get; } = new ConcreteMaterial("B25", 25 * Math.Pow(10, 6), CementClass.ClassN, 0.032, ConcreteAggregates.Siliceous, false);
        public ConcreteMaterial B30 { get; } = new ConcreteMaterial("B30", 30 * Math.Pow(10, 6), CementClass.ClassN, 0.032, ConcreteAggregates.Siliceous, false);
        public ConcreteMaterial B35 { get; } = new ConcreteMaterial("B35", 35 * Math.Pow(10, 6), CementClass.ClassN, 0.032, ConcreteAggregates.Siliceous, false);
        public ConcreteMaterial B45 { get; } = new ConcreteMaterial("B45", 45 * Math.Pow(10, 6), CementClass.ClassN, 0.032, ConcreteAggregates.Siliceous, false);
        public ConcreteMaterial B55 { get; } = new ConcreteMaterial("B55", 55 * Math.Pow(10, 6), CementClass.ClassN, 0.032, ConcreteAggregates.Siliceous, false);
        public ConcreteMaterial B65 { get; } = new ConcreteMaterial("B65", 65 * Math.Pow(10, 6), CementClass.ClassN, 0.032, ConcreteAggregates.Siliceous, false);
        public ConcreteMaterial B75 { get; } = new ConcreteMaterial("B75", 75 * Math.Pow(10, 6), CementClass.ClassN, 0.032, ConcreteAggregates.Siliceous, false);
        public ConcreteMaterial B85 { get; } = new ConcreteMaterial("B85", 85 * Math.Pow(10, 6), CementClass.ClassN, 0.032, ConcreteAggregates.Siliceous, false);
    }
}
