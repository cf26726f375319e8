using BelveZa.Steel.Material.Library.Enums;
using BelveZa.Steel.Material.Library.Models;

namespace BelveZa.Steel.Material.Library.Services
{
    /// <summary>
    /// The standard grades with fy and fu by nominal thickness from EN 1993-1-1 Table 3.1
    /// (EN 10025-2 for S235 to S450, -3 for S420 and S460, -4 for S460M, -6 for the Q grades)
    /// and EN 1993-1-12 Table 1 for S690.
    /// </summary>
    public class SteelMaterialServices
    {
        private static readonly (SteelGrade grade, double fy40, double fu40, double fy80, double fu80)[] Table3_1 =
        {
            (SteelGrade.S235, 235, 360, 215, 360),
            (SteelGrade.S275, 275, 430, 255, 410),
            (SteelGrade.S355, 355, 490, 335, 470),
            (SteelGrade.S420, 420, 520, 390, 520),
            (SteelGrade.S450, 440, 550, 410, 550),
            (SteelGrade.S460, 460, 540, 430, 540),
            (SteelGrade.S460M, 460, 540, 430, 530),
            (SteelGrade.S460Q, 460, 570, 440, 550),
            (SteelGrade.S460QL, 460, 570, 440, 550),
            (SteelGrade.S460QL1, 460, 570, 440, 550),
        };

        /// <summary>
        /// Looks a grade up by name, e.g. "S355"; an unknown name throws.
        /// </summary>
        public SteelMaterial GetSteelMaterial(string name)
        {
            if (!Enum.TryParse(name?.Trim(), true, out SteelGrade grade) || grade == SteelGrade.Custom)
                throw new ArgumentException($"Unknown steel grade - {name}", nameof(name));
            return GetSteelMaterial(grade);
        }

        public SteelMaterial GetSteelMaterial(SteelGrade grade)
        {
            if (grade == SteelGrade.S690)
                return new SteelMaterial("S690", grade,
                    new List<(double t, double Fy)> { (0.050, 690e6), (0.100, 650e6) },
                    new List<(double t, double Fu)> { (0.050, 770e6), (0.100, 760e6) });

            var row = Table3_1.Single(item => item.grade == grade);
            return new SteelMaterial(grade.ToString(), grade,
                new List<(double t, double Fy)> { (0.040, row.fy40 * 1e6), (0.080, row.fy80 * 1e6) },
                new List<(double t, double Fu)> { (0.040, row.fu40 * 1e6), (0.080, row.fu80 * 1e6) });
        }
    }
}
