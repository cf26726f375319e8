/*
 * Builds a SimpleToolTip for a torsion-resistance equation. It first composes the lines shared by
 * all variants (thickness, yield strength, partial factor). It then picks section-specific
 * properties by runtime type and places them above those shared lines. Every returned tooltip gets
 * null as its first constructor argument. Types outside the three cases end in
 * NotImplementedException.
 */
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.DesktopUI.Library.UIAddons;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_7_Torsion.Torsion;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BelveZa.Steel.DesktopUI.Library.Equations.ToolTip
{
    internal static class IEq_TRdExtensions
    {
        /// <summary>
        /// The unit service is passed in because a static extension class has no instance field to
        /// hold one. Each call returns a new SimpleToolTip.
        /// </summary>
        internal static SimpleToolTip GetToolTip(this IEq_TRd eq_TRd, UnitService unitService)
        {
            // Despite its name, this block is appended after the section-specific lines. It has no
            // leading newline, so every case must end its own text with "\n" to keep the lines
            // separate.
            var headerText = $"t_{{Max}} = {unitService.GeometryConverter.GetDisplayString(eq_TRd.t_stVernant, showUnits: true)}" +
                             $"\nf_{{y}} = {unitService.StressConverter.GetDisplayString(eq_TRd.Fy, showUnits: true)}" +
                             $"\nϒ_{{M0}} = {eq_TRd.GammaM0:N2}";

            switch (eq_TRd)
            {
                case Eq_TRdOpenSections eq:
                    {
                        return new SimpleToolTip(null, $"I_{{t}} = {unitService.MomentOfInertiaConverter.GetDisplayString(eq.It, showUnits: true)}\n" +
                                                       headerText);
                    }
                case Eq_TRdHollowSections eq:
                    {
                        // Hollow sections give six lines in total: I_t, A_p and p, followed by the
                        // three shared lines.
                        return new SimpleToolTip(null, $"I_{{t}} = {unitService.MomentOfInertiaConverter.GetDisplayString(eq.It, showUnits: true)}" +
                                                       $"\nA_{{p}} = {unitService.AreaConverter.GetDisplayString(eq.Ap, showUnits: true)}" +
                                                       $"\np = {unitService.GeometryConverter.GetDisplayString(eq.P, showUnits: true)}\n" +
                                                       headerText);
                    }
                case Eq_TRdCircularHollowSections eq:
                    {
                        // The circular case shows I_y and d rather than I_t.
                        return new SimpleToolTip(null, $"I_{{y}} = {unitService.MomentOfInertiaConverter.GetDisplayString(eq.Iy, showUnits: true)}" +
                                                       $"\nd = {unitService.GeometryConverter.GetDisplayString(eq.d, showUnits: true)}\n" +
                                                       headerText);
                    }
            }

            // Reached only when no case returned. The message names the runtime type, so an
            // unhandled IEq_TRd implementation shows which branch is missing.
            throw new NotImplementedException($"ToolTip for type {eq_TRd.GetType()}");
        }
    }
}
