/*
 * Checks a section's total displacement against a limit equal to ReferenceLength divided by a
 * relative deflection ratio supplied by the derived class. The constructor validates input through
 * the overridable CheckInput. Only if that passes does it compute U, ULimit, Utilization,
 * RelativeDeflection and the two summary strings, in that order, since each later value reads
 * earlier ones. Utilization and the error text are finally passed through
 * GetCalculationParameters. The LaTeX and string methods only format values already stored.
 */
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.Settings;
using BelveZa.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section7_4_Deflection
{
    public abstract class SE_DeflectionBase : IConcreteCalculation
    {
        internal SE_DeflectionBase(BeamSection beamSection, SLSSettings slsSettings, double RelativeDeflectionLimit)
        {
            BeamSection = beamSection;
            SLSSettings = slsSettings;
            ReferenceLength = BeamSection.ReferenceLength;
            this.RelativeDeflectionLimit = RelativeDeflectionLimit;

            // CheckInput is virtual and runs before the derived constructor body, so overrides can
            // rely only on fields set above.
            ValidInput = CheckInput();
            if (ValidInput)
            {
                U = GetU();
                ULimit = GetULimit();
                Utilization = GetUtilization();
                RelativeDeflection = GetRelativeDeflection();

                RelativeDeflectionString = GetRelativeDeflectionString();
                DeflectionString = GetDeflectionString();
            }

            (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters("Vertical deformation is not checked");
        }

        public bool Calculated { get; } = false;
        public BeamSection BeamSection { get; }
        public SLSSettings SLSSettings { get; }
        public double ReferenceLength { get; }
        public double RelativeDeflectionLimit { get; }
        public double U { get; }
        public double ULimit { get; }
        public string RelativeDeflectionString { get; } = "";
        public string DeflectionString { get; } = "";
        public string Description { get; } = "Deflection";
        public double RelativeDeflection { get; }
        public double Utilization { get; }
        public string ErrorMessage { get; }
        public bool ValidInput { get; }
        public abstract int EquationNo { get; }

        public string GetRelativeDeflectionLatexStringWithResults(IUnitConverter<Lenght> geometryConverter, bool withLimits = true)
        {
            if (withLimits)
            {
                // The values are rounded and inverted so that a larger deflection, i.e. a smaller
                // L/x ratio, compares as the higher value in GetColorString.
                var rDefDisplay = Math.Round(RelativeDeflection,0);
                var rDefLimitDisplay = Math.Round(RelativeDeflectionLimit,0);
                string colorString = Helpers.DisplayStringHelpers.GetColorString(1/rDefDisplay,1/rDefLimitDisplay);

                return $"{colorString}" + 
                    $"L/{RelativeDeflection.ToString("N0")} \\leq L/{RelativeDeflectionLimit.ToString("N0")}" + $"\\" + $"\\" +
                    $"{geometryConverter.GetDisplayString(U, true)} \\leq {geometryConverter.GetDisplayString(ReferenceLength/RelativeDeflectionLimit, true)}";

            }
            else
            {
                return
                    $"L/" + RelativeDeflection.ToString("N0");
            }
        }

        public string GetDeflectionString(IUnitConverter<Lenght> geometryConverter, bool withLimits = true)
        {
            return "u = " + geometryConverter.GetDisplayString(U,true) + " = L/" + RelativeDeflection.ToString("N0");
        }

        private double GetULimit()
        {
            // A ReferenceLength of 6000 with a ratio of 250 gives 24.
            return ReferenceLength / RelativeDeflectionLimit;
        }

        private double GetUtilization()
        {
            // U = 5 against ULimit = 24 gives about 0.21.
            return U / ULimit;
        }

        private double GetRelativeDeflection()
        {
            // U = 5 on 6000 gives 1200; U = 0 gives positive infinity.
            var output = ReferenceLength / U;
            return output;
        }

        private string GetRelativeDeflectionString()
        {
            // The ratios are shown without decimals.
            return "L/" + RelativeDeflection.ToString("N0") + " ≤ L/" + RelativeDeflectionLimit.ToString("N0");
        }

        private string GetDeflectionString()
        {
            // The values are shown to three decimals.
            return U.ToString("N3") +" ≤ " + ULimit.ToString("N3");
        }

        private double GetU()
        {
            // Displacements in y and z are combined as a vector length, with the shrinkage parts
            // added only when creep and shrinkage are included; 3 and 4 give 5.
            double UyTotal = BeamSection.SectionalForce.UyEd;
            double UzTotal = BeamSection.SectionalForce.UzEd;

            if (SLSSettings.IncludeCreepAndShringkage)
            {
                UyTotal += BeamSection.SectionalForce.UyShrinkage;
                UzTotal += BeamSection.SectionalForce.UzShrinkage;
            }

            return Math.Sqrt(Math.Pow(UyTotal, 2) + Math.Pow(UzTotal, 2));
        }

        protected virtual bool CheckInput()
        {
            // NaN fails every comparison, so it needs its own tests after the non-positive ones.
            if (ReferenceLength <= 0) return false;
            if (double.IsNaN(ReferenceLength)) return false;
            if(RelativeDeflectionLimit <= 0) return false;
            if (double.IsNaN(RelativeDeflectionLimit)) return false;
            return true;
        }
    }
}
