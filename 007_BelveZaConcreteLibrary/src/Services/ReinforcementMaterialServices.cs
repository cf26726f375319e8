 /*
  * Provides six reinforcement bar materials and picks the ones offered under each design code.
  * Each service instance creates its own material objects once, and All and the per-code lists
  * reference those same objects. GetAll replaces any material whose standard differs from the
  * design code's reinforcement standard with a clone.
  */
 using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models.Material;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.Library.Services {
    public class ReinforcementMaterialServices {
        public List<ReinforcementMaterial> All { get => [Y, K, K500C_T, K600B_T, B500NC, B500NA]; }
        public List<ReinforcementMaterial> GetAll(DesignCode designCode) {
            List<ReinforcementMaterial> materials = [.. GetMaterials(designCode)
                .Select(item => item.Standard == designCode.ReinforcementStandard ? item : item.Clone(designCode.ReinforcementStandard))];
            return materials;
        }

        private List<ReinforcementMaterial> GetMaterials(DesignCode designCode) {
            // EuroCode and EuroCodeDKNA get Y and K, EuroCodeSSNA gets the two -T grades, and
            // EuroCodeNONA gets the two B500 grades; any other value throws.
            if (designCode == DesignCode.EuroCode || designCode == DesignCode.EuroCodeDKNA)
                return [Y, K];
            else if (designCode == DesignCode.EuroCodeSSNA)
                return [K500C_T, K600B_T];
            else if (designCode == DesignCode.EuroCodeNONA)
                return [B500NC, B500NA];
            else
                throw new Exception("Unknown design code");
        }

        public ReinforcementMaterial GetReinforcementMaterial(string name) {
            // Matches the name case-insensitively against all six materials, whatever the design
            // code, and returns null when none matches.
            var result = All.Find(item => item.Name.ToLower() == name.ToLower());
            return result;
        }
        /// <summary>
        /// The second argument is the grade from the name scaled by 10^6, so this bar gets 550 ·
        /// 10^6 = 5.5 · 10^8. All six share 200 · 10^9 as the third argument and the EN10080
        /// standard.
        /// </summary>
        public ReinforcementMaterial Y { get; } = new("Y - 550", 550 * Math.Pow(10, 6), 200 * Math.Pow(10, 9), ReinforcingSteelClass.ClassB, ReinforceingSteelType.HotRolled, "Y", ReinforcementStandard.EN10080);
        public ReinforcementMaterial K { get; } = new("K - 500", 500 * Math.Pow(10, 6), 200 * Math.Pow(10, 9), ReinforcingSteelClass.ClassB, ReinforceingSteelType.HotRolled, "K", ReinforcementStandard.EN10080);
        public ReinforcementMaterial K500C_T { get; } = new("K500C-T", 500 * Math.Pow(10, 6), 200 * Math.Pow(10, 9), ReinforcingSteelClass.ClassC, ReinforceingSteelType.HotRolled, "ϕ", ReinforcementStandard.EN10080);
        public ReinforcementMaterial K600B_T { get; } = new("K600B-T", 600 * Math.Pow(10, 6), 200 * Math.Pow(10, 9), ReinforcingSteelClass.ClassB, ReinforceingSteelType.HotRolled, "ϕ", ReinforcementStandard.EN10080);
        public ReinforcementMaterial B500NC { get; } = new("B500NC", 500 * Math.Pow(10, 6), 200 * Math.Pow(10, 9), ReinforcingSteelClass.ClassC, ReinforceingSteelType.HotRolled, "ϕ", ReinforcementStandard.EN10080);
        public ReinforcementMaterial B500NA { get; } = new("B500NA", 500 * Math.Pow(10, 6), 200 * Math.Pow(10, 9), ReinforcingSteelClass.ClassA, ReinforceingSteelType.ColdWorked, "ϕ", ReinforcementStandard.EN10080);
    }
}
