/*
 * Extension methods that turn shear calculation models into tooltip content. Some only wrap the
 * model in a dedicated tooltip class. Others build a TextBlockWithSubscript whose SubscriptText
 * holds newline-separated "symbol=value" lines, written in the V_{y,Ed} form and formatted through
 * UnitService converters. The IEq_ShearUtilization entry point picks one of two private overloads
 * by runtime type. GetArchEffectBetaString returns either a descriptive sentence or an empty
 * string.
 */
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.DesktopUI.Library.UIAddon;
using BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Tooltip;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_1_BendingAndAxialForce;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial;
using BelveZa.Concrete.Library.NationalAnnex.DKNA.Section6_2_Shear;
using GarveZa.Library;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Extension
{
    public static class Section6_2Extension
    {

        /// <summary>
        /// All building of the tooltip content is left to the tooltip class's constructor.
        /// </summary>
        internal static Section6_2_2_eq_2aToolTip GetToolTip_2a_Text(this Eq6_2a_VRdc model)
        {
            return new Section6_2_2_eq_2aToolTip(model);
        }

        internal static Section6_2_2_eq_2bToolTip GetToolTip_2b_Text(this Eq6_2b_VRdcMin model)
        {
            return new Section6_2_2_eq_2bToolTip(model);
        }


        internal static Section6_2_3_eq_6_8ToolTip GetToolTip_Eq6_8_Text(this Eq6_8_VRds model)
        {
            return new Section6_2_3_eq_6_8ToolTip(model);
        }

        internal static Section6_2_3_eq_6_9ToolTip GetToolTip_Eq6_9_Text(this Eq6_9_VRdMax model)
        {
            return new Section6_2_3_eq_6_9ToolTip(model);
        }



        internal static TextBlockWithSubscript GetEq_BiaxialShearUtilizationToolTip(this Eq_BiaxialShearUtilization model)
        {
            var tb = new TextBlockWithSubscript();
            // Four fixed lines: the design forces in y and z, then the resistances in y and z,
            // each formatted by ForceConverter.
            tb.SubscriptText = "V_{y,Ed}=" + BelveZa.Concrete.DesktopUI.Library.Services.UnitService.ForceConverter.GetDisplayString(model.VyEd) +
                            "\n" + "V_{z,Ed}=" + BelveZa.Concrete.DesktopUI.Library.Services.UnitService.ForceConverter.GetDisplayString(model.VzEd) +
                            "\n" + "V_{y,Rd}=" + BelveZa.Concrete.DesktopUI.Library.Services.UnitService.ForceConverter.GetDisplayString(model.VyRd) +
                            "\n" + "V_{z,Rd}=" + BelveZa.Concrete.DesktopUI.Library.Services.UnitService.ForceConverter.GetDisplayString(model.VzRd);

            return tb;
        }


        internal static TextBlockWithSubscript GetResultingMomentEquationToolTip(this ResultingMomentEquation model)
        {
            // Only terms with a nonzero value are listed. For example, MyEd=10, MzEd=0, NEd=5,
            // ez=0.1 and ey=0 give M_{y,Ed}, N_{Ed} and e_{z}. If every value is zero, the text is
            // empty.
            var result = new List<string>();

            if (model.MyEd != 0)
                result.Add("M_{y,Ed}=" + UnitService.BendingMomentConverter.GetDisplayString(model.MyEd));
            if (model.MzEd != 0)
                result.Add("M_{z,Ed}=" + UnitService.BendingMomentConverter.GetDisplayString(model.MzEd));

            // The axial force is shown only when at least one eccentricity turns it into a moment
            // contribution.
            if (model.NEd != 0 && (model.EccentricityZ != 0 || model.EccentricityY != 0))
                result.Add("N_{Ed}=" + UnitService.ForceConverter.GetDisplayString(model.NEd));

            // The product is used so that an eccentricity is listed only when it is paired with a
            // nonzero axial force.
            if (model.NEd * model.EccentricityZ != 0)
                result.Add("e_{z}=" + UnitService.GeometryConverter.GetDisplayString(model.EccentricityZ));
            if (model.NEd * model.EccentricityY != 0)
                result.Add("e_{y}=" + UnitService.GeometryConverter.GetDisplayString(model.EccentricityY));

            return new TextBlockWithSubscript() { SubscriptText = string.Join("\n", result) };
        }



        internal static TextBlockWithSubscript GetToolTip_IEq_ShearUtilization(this IEq_ShearUtilization model)
        {
            // The overload is chosen by runtime type.
            if (model is Eq_ShearUtilization fe)
            {
                return GetToolTip_Eq_ShearUtilization(fe);
            }

            if (model is Eq_ShearWithArchEffectUtilization feAE)
            {
                return GetToolTip_Eq_ShearUtilization(feAE);
            }

            // Any other IEq_ShearUtilization implementation ends up here.
            throw new Exception("Unknown tooltip");
        }

        static TextBlockWithSubscript GetToolTip_Eq_ShearUtilization(this Eq_ShearUtilization model) => new TextBlockWithSubscript() { SubscriptText = "V_{Ed}=" + UnitService.ForceConverter.GetDisplayString(model.VEd) + "\nV_{Rd}=" + UnitService.ForceConverter.GetDisplayString(model.VRd) };
        static TextBlockWithSubscript GetToolTip_Eq_ShearUtilization(this Eq_ShearWithArchEffectUtilization model)
        {
            var text = new TextBlockWithSubscript();
            // Beta has no unit converter and is printed with two decimals between VEd and VRd, for
            // example β=0.50.
            text.SubscriptText = "V_{Ed}=" + UnitService.ForceConverter.GetDisplayString(model.VEd) + "\nβ=" + model.Beta.ToString("N2") + "\nV_{Rd}=" + UnitService.ForceConverter.GetDisplayString(model.VRd);
            return text;
        }

        /// <summary>
        /// Returns an empty string when the arch effect is not included, so the result can be
        /// appended unconditionally. The distance to the support is formatted by the
        /// caller-supplied length converter.
        /// </summary>
        public static string GetArchEffectBetaString(this ISection6_2_2_WithoutStirrups_DKNA model, IUnitConverter<GarveZa.Library.Units.Lenght> xAxesConverter)
        {
            var archEffectString = "";
            if (model.IsArchEffectIncluded)
            {
                archEffectString = "Arch effects at the supports acc. DKNA 6.2.2(6) is included - β=" + model.Beta.ToString("N2") + " (distance to support edge = " + xAxesConverter.GetDisplayString(model.DistanceToSupport) + ")";
            }
            return archEffectString;
        }


    }
}
