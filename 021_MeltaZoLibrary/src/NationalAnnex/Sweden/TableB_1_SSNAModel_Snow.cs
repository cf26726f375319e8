using MeltaZo.Library.Enums;
using MeltaZo.Library.Models;

namespace MeltaZo.Library.NationalAnnex.Sweden
{
    /// <summary>
    /// When load case type is SnowLoad, part the characteristic snow load needs to be defined.
    /// </summary>
    internal class TableB_1_SSNAModel_Snow : TableB_1_SSNAModel
    {
        /// <summary>
        /// Snow rows always carry LoadCaseType.SnowLoad; the snow load option tells the three
        /// Swedish snow rows apart.
        /// </summary>
        internal TableB_1_SSNAModel_Snow(double psi0, double psi1, double psi2, CharacteristicSnowLoadOption characteristicSnowLoadOption) : base(LoadCaseType.SnowLoad, psi0, psi1, psi2)
        {
            CharacteristicSnowLoadOption = characteristicSnowLoadOption;
        }

        internal CharacteristicSnowLoadOption CharacteristicSnowLoadOption { get; }
    }
}
