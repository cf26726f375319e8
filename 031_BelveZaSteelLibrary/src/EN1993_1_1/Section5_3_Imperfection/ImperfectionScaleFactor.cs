/*
 * Finds the compressed beam section with the smallest imperfection scale factor, and that factor.
 * For each section it uses the design stress left after axial load, the section modulus, the
 * moment and the ratio Alpha_cr/Alpha_Buckling. All the work runs once in the constructor, and the
 * results are read from CriticalScaleFactor and CriticalBeamSection. IsSectionRotated switches the
 * moment and modulus from the y axis to the z axis, and the section class picks the gross,
 * elastic, plastic or effective properties.
 */
using BelveZa.Steel.Library.Models;

namespace BelveZa.Steel.Library.EN1993_1_1.Section5_3_Imperfection
{
    public class ImperfectionScaleFactor
    {
        internal ImperfectionScaleFactor(List<BeamSection> beamSections, double bucklingLoadFactor, double alpha_cr, double gammaM0, bool isSectionRotated)
        {

            BeamSections = beamSections;
            Alpha_Buckling = bucklingLoadFactor;
            Alpha_cr = alpha_cr;
            GammaM0 = gammaM0;
            IsSectionRotated = isSectionRotated;

            // Calculate needs every property above already assigned, so it runs last.
            Calculate();
        }

        public List<BeamSection> BeamSections { get; }
        public double Alpha_Buckling { get; }
        public double Alpha_cr { get; }
        public double GammaM0 { get; }
        public bool IsSectionRotated { get; }


        public BeamSection CriticalBeamSection { get; private set; }
        public double CriticalScaleFactor { get;private set; }

        /// <summary>
        /// Sections with NEd ≥ 0 are skipped, so only compressed ones compete. If none are
        /// compressed the list is empty and First() throws InvalidOperationException.
        /// </summary>
        private void Calculate()
        {
            List<(double ScaleF, BeamSection section)> items = new List<(double ScaleF, BeamSection section)>();
            foreach (BeamSection item in BeamSections)
            {
                double fyd = item.Fy;
                double NEd = item.SectionalForce.NEd;

                if (NEd >= 0)
                    continue;


                double A = GetSectionalArea(item);
                double M = GetBendingMoment(item);
                double Wmin = GetSectionalModulus(item);

                // Because NEd is negative, adding NEd*Alpha_Buckling/A removes the axial stress,
                // e.g. fyd=355, GammaM0=1, NEd=-1000, Alpha_Buckling=1, A=10 gives 255 before the
                // modulus and alpha ratio terms. A zero moment divides by zero.
                double 
                scaleF = (fyd / GammaM0 +NEd * Alpha_Buckling / A)* Wmin * ((Alpha_cr / Alpha_Buckling) - 1) / (M);
                items.Add((scaleF, item));
            }
            (double item, BeamSection section) first = items.OrderBy(item => item.Item1).First();
            CriticalScaleFactor = first.Item1;
            CriticalBeamSection = first.Item2;

        }



        /// <summary>
        /// The absolute value makes the factor independent of the moment's sign.
        /// </summary>
        private double GetBendingMoment(BeamSection beamSection)
        {
            if (!IsSectionRotated)
                return Math.Abs(beamSection.SectionalForce.MyEd);
            else
                return Math.Abs(beamSection.SectionalForce.MzEd);
        }

        /// <summary>
        /// Class 4 sections use the effective area; the other known classes use the gross area.
        /// </summary>
        private double GetSectionalArea(BeamSection beamSection)
        {
            switch (beamSection.Classification)
            {
                case Enums.CrossSectionClassification.Class1:
                case Enums.CrossSectionClassification.Class2:
                case Enums.CrossSectionClassification.Class3:
                    return beamSection.Section.A;
                case Enums.CrossSectionClassification.Class4:
                    return beamSection.Aeff;
                default:
                    throw new Exception($"Unknown section class - {beamSection.Classification}");
            }
        }

        /// <summary>
        /// Class 1 and 2 sections use the plastic modulus, Class 3 the minimum elastic modulus, and
        /// Class 4 the minimum effective modulus. In every case the axis follows IsSectionRotated,
        /// and any other class throws.
        /// </summary>
        private double GetSectionalModulus(BeamSection beamSection)
        {
            switch (beamSection.Classification)
            {
                case Enums.CrossSectionClassification.Class1:
                case Enums.CrossSectionClassification.Class2:
                    if (!IsSectionRotated)
                        return beamSection.Section.Wpl_Y;
                    else
                        return beamSection.Section.Wpl_Z;
                    
                case Enums.CrossSectionClassification.Class3:

                    if (!IsSectionRotated)
                        return beamSection.Section.Welmin_Y;
                    else
                        return beamSection.Section.Welmin_Z;

                case Enums.CrossSectionClassification.Class4:
                    if (!IsSectionRotated)
                        return beamSection.Weffmin_Y;
                    else
                        return beamSection.Weffmin_Z;

                default:
                    throw new Exception($"Unknown section class - {beamSection.Classification}");
            }
        }

    }
}
