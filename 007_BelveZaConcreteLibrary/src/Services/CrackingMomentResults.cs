 /*
  * Stores cracking moments about y and z and derives the resultant Mcr as √(My² + Mz²); for
  * example, 3 and 4 give 5.
  */
 using System;

namespace BelveZa.Concrete.Library.Services {
    internal class CrackingMomentResults {
        internal CrackingMomentResults(double myAtCracking, double mzAtCracking) {
            MyAtCracking = myAtCracking;
            MzAtCracking = mzAtCracking;
        }

        internal double MyAtCracking { get; }
        internal double MzAtCracking { get; }
        internal double Mcr { get => Math.Sqrt(Math.Pow(MyAtCracking, 2) + Math.Pow(MzAtCracking, 2)); }
    }
}
