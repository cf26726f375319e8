/*
 * Determines the cross-section class for one set of sectional forces by classifying each sub-panel
 * and keeping the worst result. Internal parts and outstand flanges are judged from the normal
 * stresses at their two stress points, which are turned into the ratios alpha and psi. Pipes use
 * d/t alone, angle parts depend on the stresses of the outstand flanges in the same list, and
 * solid parts use a simple force-and-proportion rule. Epsilon is taken per part thickness through
 * an overridable hook. Negative stresses are routed to the compression cases, and a missing stress
 * point yields NaN rather than an exception.
 */
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.EN1993_1_5.Section4_EffectiveCrossSection;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Material.Library.Models;
using MiviZo.Steel.Library.Models;
using MiviZo.Steel.Library.Models.Sections.SubPanels;

namespace BelveZa.Steel.Library.EN1993_1_1.Section5_5_Classification
{
    public class Section5_5
    {
        #region Methods

        public CrossSectionClassification GetClassification(
            List<ISubPanel>? subPanels,
            SteelMaterial material,
            SectionalForce sectionalForce)
        {
            List<CrossSectionClassification> classifications = new List<CrossSectionClassification>();

            // Null or empty sub-panels leave the list empty, which the final merge turns into
            // Unknown.
            if (subPanels != null && subPanels.Any())
            {
                foreach (ISubPanel subPanel in subPanels)
                {
                    switch (subPanel)
                    {
                        case InternalPart internalPart:
                          
                            double epsilon = GetEpsilon(material, internalPart.t);
                            double sigmaX1 = this.GetSigmaXStressAtPoint(sectionalForce, internalPart.StressPoint1);
                            double sigmaX2 = this.GetSigmaXStressAtPoint(sectionalForce, internalPart.StressPoint2);
                            // Alpha and psi are derived from the two end stresses; see GetAlpha
                            // and GetPsi for the cases.
                            double alpha = this.GetAlpha(sectionalForce, sigmaX1, sigmaX2);
                            double psi = this.GetPsi(sectionalForce, sigmaX1, sigmaX2);
                            Table5_2_1_InternalPart table5_2_1_InternalPart_1 = new Table5_2_1_InternalPart(alpha, psi, internalPart.c, internalPart.t, epsilon);

                            classifications.Add(table5_2_1_InternalPart_1.Classification);
                            break;

                        case OutstandFlange flange:
                          
                            double epsilon2 = GetEpsilon(material, flange.t);
                            double sigmaX3 = this.GetSigmaXStressAtPoint(sectionalForce, flange.StressPoint1);
                            double sigmaX4 = this.GetSigmaXStressAtPoint(sectionalForce, flange.StressPoint2);
                            
                            // Rounding to five decimals keeps numerical noise such as -1E-09 from
                            // counting as compression; only a flange with an end below zero gets
                            // the full stress-dependent classification.
                            if (Math.Round(sigmaX3, 5) < 0
                                || Math.Round(sigmaX4, 5) < 0)
                            {
                                double alpha3 = this.GetAlpha(sectionalForce, sigmaX3, sigmaX4);
                                double psi3 = this.GetPsi(sectionalForce, sigmaX3, sigmaX4);
                                double kSigma = Table4_2_OutstandCompressionElements.GetKSigma(sigmaX3, sigmaX4);
                                
                                Table5_2_2_OutstandFlanges_Ver2 table5_2_1_InternalPart_2 = new Table5_2_2_OutstandFlanges_Ver2(alpha3, psi3, sigmaX3, sigmaX4, kSigma, flange.c, flange.t, epsilon2);
                                
                                classifications.Add(table5_2_1_InternalPart_2.Classification);
                            }
                            else
                            {
                                // No end in compression, so the flange is Class1 without a
                                // slenderness test.
                                classifications.Add(CrossSectionClassification.Class1);
                            }

                            break;

                        case Pipe pipe:
                            double epsilon3 = GetEpsilon(material, pipe.t);
                            Table5_2_3_TubularSections table5_2_1_InternalPart_3 = new Table5_2_3_TubularSections(pipe.d, pipe.t, epsilon3);

                            classifications.Add(table5_2_1_InternalPart_3.Classification);
                            break;

                        case AnglePart angle:
                            // Collects both stress points of every OutstandFlange in the same
                            // sub-panel list, two per flange, so the angle is judged by those
                            // flanges' stresses.
                            List<StressPoint> stressPoints =
                                subPanels.OfType<OutstandFlange>().SelectMany<OutstandFlange, StressPoint>(item =>
                                    new StressPoint[2] { item.StressPoint1, item.StressPoint2 }).ToList();

                            List<double> values = stressPoints.Select(item => this.GetSigmaXStressAtPoint(sectionalForce, item)).ToList();

                            // The angle is classified when any stress is NaN (a missing stress
                            // point) or all are negative. With no outstand flanges the list is
                            // empty and TrueForAll returns true, so it is classified too.
                            // Otherwise the angle adds no class at all.
                            if (values.Any(item => double.IsNaN(item)) || values.TrueForAll((item) => item < 0))
                            {
                                double epsilon4 = GetEpsilon(material, angle.t);
                                Table5_2_3_AnglesInCompression table5_2_1_InternalPart_4 = new Table5_2_3_AnglesInCompression(angle.h, angle.b, angle.t, epsilon4);

                                classifications.Add(table5_2_1_InternalPart_4.Classification);
                            }

                            break;

                        case SolidPart solidPart:
                            classifications.Add(GetClassificationSolidPart(solidPart, material, sectionalForce));
                            break;
                        default:
                            // Any sub-panel type not listed here stops the classification with an
                            // exception.
                            throw new Exception($"Unknown subpanel part - {subPanel.GetType()}");
                    }
                }
            }

            CrossSectionClassification classification = GetClassification(classifications);

            return classification;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Virtual so a subclass can supply epsilon differently; the default asks the material for
        /// the value at the given thickness.
        /// </summary>
        protected virtual double GetEpsilon(SteelMaterial material, double nominalThickness)
        {
            return material.GetEpsilon(nominalThickness);
        }

        #endregion

        #region Private Methods

        private CrossSectionClassification GetClassification(List<CrossSectionClassification> classifications)
        {
            // Unknown wins over everything, then the highest class present: [Class1, Class3,
            // Class2] gives Class3, while [Class1, Unknown] gives Unknown.
            if (classifications == null || !classifications.Any() || classifications.Contains(CrossSectionClassification.Unknown))
            {
                return CrossSectionClassification.Unknown;
            }
            else if (classifications.Contains(CrossSectionClassification.Class4))
                return CrossSectionClassification.Class4;

            else if (classifications.Contains(CrossSectionClassification.Class3))
                return CrossSectionClassification.Class3;

            else if (classifications.Contains(CrossSectionClassification.Class2))
                return CrossSectionClassification.Class2;

            else if (classifications.Contains(CrossSectionClassification.Class1))
                return CrossSectionClassification.Class1;
            else
                throw new Exception("Classification Was not determined");
        }

        private double GetSigmaXStressAtPoint(SectionalForce sectionalForce, StressPoint? stressPoint)
        {
            // A null stress point makes the call short-circuit to null, which is returned as NaN
            // so callers can detect it.
            double? value = stressPoint?.SigmaX(sectionalForce.NEd, sectionalForce.MyEd, sectionalForce.MzEd,
                sectionalForce.BEd);

            if (value.HasValue)
            {
                return value.Value;
            }
            else
            {
                return double.NaN;
            }
        }

        /// <summary>
        /// When the two end stresses have opposite signs, alpha is the share carried by the
        /// non-positive stress: -150 and 50 give 150 / 200 = 0.75. Equal and opposite stresses (sum
        /// within 1E-06, including both zero) give 0.5. Same-sign or NaN stresses fall through to
        /// 1.
        /// </summary>
        private double GetAlpha(SectionalForce sectionalForce, double sigmaX1, double sigmaX2)
        {
            if (Math.Abs(sigmaX1 + sigmaX2) <= 1E-06)
            {
                return 0.5;
            }
            else
            {
                double? min = null, max = null;

                if (sigmaX1 <= 0 && sigmaX2 > 0) // Za předpokladu, že sigmaX1 je tahová & sigmaX2 je tlaková nebo naopak...
                {
                    min = sigmaX1;
                    max = sigmaX2;
                }
                else if (sigmaX2 <= 0 && sigmaX1 > 0) // Za předpokladu, že sigmaX1 je tahová & sigmaX2 je tlaková nebo naopak...
                { 
                    min = sigmaX2;
                    max = sigmaX1;
                }

                if (min.HasValue && max.HasValue)
                {
                    return Math.Abs(min.Value) / (Math.Abs(min.Value) + Math.Abs(max.Value));
                }
                else
                {
                    return 1;
                }
            }
        }

        /// <summary>
        /// When signs differ, psi divides the positive end stress by the non-positive one: -150 and
        /// 50 give 50 / -150 ≈ -0.333. A sum within 1E-06 gives -1, and same-sign or NaN stresses
        /// give 1.
        /// </summary>
        private double GetPsi(SectionalForce sectionalForce, double sigmaX1, double sigmaX2)
        {
            if (Math.Abs(sigmaX1 + sigmaX2) <= 1E-06)
            {
                return -1;
            }
            else
            {
                double? min = null, max = null;

                if (sigmaX1 <= 0 && sigmaX2 > 0) // Za předpokladu, že sigmaX1 je tahová & sigmaX2 je tlaková nebo naopak...
                {
                    min = sigmaX1;
                    max = sigmaX2;
                }
                else if (sigmaX2 <= 0 && sigmaX1 > 0) // Za předpokladu, že sigmaX1 je tahová & sigmaX2 je tlaková nebo naopak...
                { 
                    min = sigmaX2;
                    max = sigmaX1;
                }

                if (min.HasValue && max.HasValue)
                {
                    return max.Value / min.Value;
                }
                else
                {
                    return 1;
                }
            }
        }

        private CrossSectionClassification GetClassificationSolidPart(SolidPart solidPart, SteelMaterial material, SectionalForce sectionalForce)
        {
            // Class1 only when NEd and MzEd are exactly zero and c/t, rounded to five decimals, is
            // at least 2 (c 20 and t 8 give 2.5). Any other case, including any axial force, is
            // Class3.
            if (sectionalForce.NEd == 0 && sectionalForce.MzEd == 0 && Math.Round(solidPart.c / solidPart.t, 5) >= 2)
            {
                return CrossSectionClassification.Class1;
            }
            else
                return CrossSectionClassification.Class3;
        }

        #endregion
    }
}
