/*
 * Builds one-line, comma-separated summaries of the design forces at a checked beam section and
 * where that section lies, for several cross-section, lateral-torsional buckling and torsion
 * checker models. Each public overload collects labelled values (labels use LaTeX-style subscripts
 * such as "M_{y,Ed}="), formatting forces and moments through the converters passed in. It then
 * appends the location text from GetLocationString and joins everything with CombineStrings. The
 * overloads differ only in which force components they show and when they show them.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndAxialForce;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Torsion;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.LateralTorsionalBuckling;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.LateralTorsionalBuckling;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.BendingAndCompression;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Torsion;
using GarveZa.Library;
using GarveZa.Library.Units;
using BelveZa.Steel.Library.Models.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Steel.DesktopUI.Library.Equations.Extensions
{
    public static class SectionalForceLocationStringExtensions
    {
        /// <summary>
        /// Only the axial force is always listed; a moment is added only when it is exactly
        /// non-zero. For example, NEd present, MyEd 12 and MzEd 0 gives "N_{Ed}=…, M_{y,Ed}=…, "
        /// followed by the location.
        /// </summary>
        public static string GetSectionalForceLocationString(this CS1060_BendingAndAxialForce model, BelveZa.Library.Models.LoadCombination LoadCombination, GarveZa.Library.IUnitConverter<Lenght> xAxesConverter, GarveZa.Library.IUnitConverter<Force> forceConverter, GarveZa.Library.IUnitConverter<BendingMoment> bendingMomentConverter)
        {
            var Texts = new List<string> { "N_{Ed}=" + forceConverter.GetDisplayString(model.BeamSection.SectionalForce.NEd) };
            if (model.BeamSection.SectionalForce.MyEd != 0) Texts.Add("M_{y,Ed}=" + bendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MyEd));
            if (model.BeamSection.SectionalForce.MzEd != 0) Texts.Add("M_{z,Ed}=" + bendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MzEd));
            Texts.Add(GetLocationString(model, LoadCombination, xAxesConverter));
            return Texts.CombineStrings(", ");
        }

        /// <summary>
        /// Unlike the CS1060 overload, this one always lists both moments, even when they are zero.
        /// </summary>
        public static string GetSectionalForceLocationString(this BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndAxialForce.CS1061_BendingAndAxialForce model, BelveZa.Library.Models.LoadCombination LoadCombination, GarveZa.Library.IUnitConverter<Lenght> xAxesConverter, GarveZa.Library.IUnitConverter<Force> forceConverter, GarveZa.Library.IUnitConverter<BendingMoment> bendingMomentConverter)
        {
            var Texts = new List<string>
            {
                "N_{Ed}=" + forceConverter.GetDisplayString(model.BeamSection.SectionalForce.NEd),
                "M_{y,Ed}=" + bendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MyEd),
                "M_{z,Ed}=" + bendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MzEd),
                GetLocationString(model, LoadCombination, xAxesConverter)
            };
            return Texts.CombineStrings(", ");
        }

        public static string GetSectionalForceLocationString(this BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndAxialForce.CS1065_BendingAndAxialForce model, BelveZa.Library.Models.LoadCombination LoadCombination, GarveZa.Library.IUnitConverter<Lenght> xAxesConverter, GarveZa.Library.IUnitConverter<Force> forceConverter, GarveZa.Library.IUnitConverter<BendingMoment> bendingMomentConverter)
        {
            var Texts = new List<string>
            {
                "N_{Ed}=" + forceConverter.GetDisplayString(model.BeamSection.SectionalForce.NEd),
                "M_{y,Ed}=" + bendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MyEd),
                "M_{z,Ed}=" + bendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MzEd),
                GetLocationString(model, LoadCombination, xAxesConverter)
            };
            return Texts.CombineStrings(", ");
        }


        /// <summary>
        /// The forces come from the critical section found by Section6_3_4. If that section or
        /// Section6_3_4 is null, only the location is returned. A single moment is shown: My
        /// normally, Mz when the cross-section is flagged as rotated. The location still comes from
        /// model.BeamSection, not from the critical section.
        /// </summary>
        public static string GetSectionalForceLocationString(this ST1202_LTBGeneral model, BelveZa.Library.Models.LoadCombination LoadCombination, GarveZa.Library.IUnitConverter<Lenght> xAxesConverter, GarveZa.Library.IUnitConverter<Force> forceConverter, GarveZa.Library.IUnitConverter<BendingMoment> bendingMomentConverter)
        {
            var Texts = new List<string>();
            if (model.Section6_3_4?.CriticalBeamSection != null)
            {
                Texts.Add("N_{Ed}=" + forceConverter.GetDisplayString(model.Section6_3_4.CriticalBeamSection.SectionalForce.NEd));
                if (!model.BeamParameters.IsCrossSectionRotated) Texts.Add("M_{y,Ed}=" + bendingMomentConverter.GetDisplayString(model.Section6_3_4.CriticalBeamSection.SectionalForce.MyEd));
                else Texts.Add("M_{z,Ed}=" + bendingMomentConverter.GetDisplayString(model.Section6_3_4.CriticalBeamSection.SectionalForce.MzEd));
            }
            Texts.Add(GetLocationString(model, LoadCombination, xAxesConverter));
            return Texts.CombineStrings(", ");
        }

        public static string GetSectionalForceLocationString(this FR3203_LTBGeneral model, BelveZa.Library.Models.LoadCombination LoadCombination, GarveZa.Library.IUnitConverter<Lenght> xAxesConverter, GarveZa.Library.IUnitConverter<Force> forceConverter, GarveZa.Library.IUnitConverter<BendingMoment> bendingMomentConverter)
        {
            var Texts = new List<string>();
            if (model.Section6_3_4?.CriticalBeamSection != null)
            {
                Texts.Add("N_{Ed}=" + forceConverter.GetDisplayString(model.Section6_3_4.CriticalBeamSection.SectionalForce.NEd));
                if (!model.BeamParameters.IsCrossSectionRotated) Texts.Add("M_{y,Ed}=" + bendingMomentConverter.GetDisplayString(model.Section6_3_4.CriticalBeamSection.SectionalForce.MyEd));
                else Texts.Add("M_{z,Ed}=" + bendingMomentConverter.GetDisplayString(model.Section6_3_4.CriticalBeamSection.SectionalForce.MzEd));
            }
            Texts.Add(GetLocationString(model, LoadCombination, xAxesConverter));
            return Texts.CombineStrings(", ");
        }


        /// <summary>
        /// Shows the same output as the ST1202 and FR3203 overloads, with the rotated-section test
        /// written the other way round.
        /// </summary>
        public static string GetSectionalForceLocationString(this ST1330_LB_LTBGeneral model, BelveZa.Library.Models.LoadCombination LoadCombination, GarveZa.Library.IUnitConverter<Lenght> xAxesConverter, GarveZa.Library.IUnitConverter<Force> forceConverter, GarveZa.Library.IUnitConverter<BendingMoment> bendingMomentConverter)
        {
            var Texts = new List<string>();
            if (model.Section6_3_4?.CriticalBeamSection != null)
            {
                Texts.Add("N_{Ed}=" + forceConverter.GetDisplayString(model.Section6_3_4.CriticalBeamSection.SectionalForce.NEd));
                if (model.BeamParameters.IsCrossSectionRotated) Texts.Add("M_{z,Ed}=" + bendingMomentConverter.GetDisplayString(model.Section6_3_4.CriticalBeamSection.SectionalForce.MzEd));
                else Texts.Add("M_{y,Ed}=" + bendingMomentConverter.GetDisplayString(model.Section6_3_4.CriticalBeamSection.SectionalForce.MyEd));
            }
            Texts.Add(GetLocationString(model, LoadCombination, xAxesConverter));
            return Texts.CombineStrings(", ");
        }

        /// <summary>
        /// The shear shown is the z-direction component VzEd, labelled simply V_{Ed}, and the
        /// torsional moment MxEd is formatted with the bending-moment converter.
        /// </summary>
        public static string GetSectionalForceLocationString(this CS1041_TorsionAndShear model, BelveZa.Library.Models.LoadCombination LoadCombination, GarveZa.Library.IUnitConverter<Lenght> xAxesConverter, GarveZa.Library.IUnitConverter<Force> forceConverter, GarveZa.Library.IUnitConverter<BendingMoment> bendingMomentConverter)
        {
            var Texts = new List<string>
            {
                "V_{Ed}=" + forceConverter.GetDisplayString(model.BeamSection.SectionalForce.VzEd),
                "M_{x,Ed}=" + bendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MxEd),
                GetLocationString(model, LoadCombination, xAxesConverter)
            };
            return Texts.CombineStrings(", ");
        }




        public static string GetSectionalForceLocationString(this FR3041_TorsionAndShear model, BelveZa.Library.Models.LoadCombination LoadCombination, GarveZa.Library.IUnitConverter<Lenght> xAxesConverter, GarveZa.Library.IUnitConverter<Force> forceConverter, GarveZa.Library.IUnitConverter<BendingMoment> bendingMomentConverter)
        {
            var Texts = new List<string>
            {
                "V_{Ed}=" + forceConverter.GetDisplayString(model.BeamSection.SectionalForce.VzEd),
                "M_{x,Ed}=" + bendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MxEd),
                GetLocationString(model, LoadCombination, xAxesConverter)
            };
            return Texts.CombineStrings(", ");
        }


        /// <summary>
        /// Returns "x = &lt;position&gt;" plus ", &lt;name&gt;" when the load combination has a
        /// non-blank name. For example, name "LC1" gives "x = " + display + ", LC1". A null model,
        /// a null BeamSection or SectionalForce, or any exception while formatting all fall back to
        /// the name alone. With no usable name the result is "". Whitespace-only names count as
        /// absent.
        /// </summary>
        internal static string GetLocationString(this ISteelCalculation model, BelveZa.Library.Models.LoadCombination LoadCombination, GarveZa.Library.IUnitConverter<Lenght> xAxesConverter)
        {
            try
            {
                // The extended property pattern fails for a null model as well as for a null
                // BeamSection or SectionalForce, so no separate null checks are needed.
                if (model is { BeamSection.SectionalForce: not null })
                {
                    if (!string.IsNullOrWhiteSpace(LoadCombination?.Name))
                        return "x = " + xAxesConverter.GetDisplayString(model.BeamSection.SectionalForce.X) + ", " + LoadCombination.Name;
                    return "x = " + xAxesConverter.GetDisplayString(model.BeamSection.SectionalForce.X);
                }
            }
            catch
            {
            }

            if (!string.IsNullOrWhiteSpace(LoadCombination?.Name)) return LoadCombination.Name;
            return "";
        }

        /// <summary>
        /// Joins the items with the delimiter placed only between them. An empty sequence gives "".
        /// Empty items still get their delimiters, so ["N_{Ed}=5", ""] with ", " becomes "N_{Ed}=5,
        /// ". A null sequence throws from ToList.
        /// </summary>
        internal static string CombineStrings(this IEnumerable<string> texts, string delimiter)
        {
            var Result = "";
            // The input is enumerated once, into a list, so that the count and indexed access
            // below work on the same materialised items.
            var textsAsList = texts.ToList();
            for (int i = 0; i < textsAsList.Count; i++)
            {
                if (i > 0)
                {
                    Result += delimiter;
                }
                Result += textsAsList[i];
            }
            return Result;
        }
    }
}
