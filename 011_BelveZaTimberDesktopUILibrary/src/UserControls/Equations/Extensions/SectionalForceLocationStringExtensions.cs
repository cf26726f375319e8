/*
 * Builds the short summary of design sectional forces and their position that is shown next to
 * each timber check, with one GetSectionalForceLocationString overload per check model type,
 * including the _Fire counterparts. Each overload reads components from the model's
 * BeamSection.SectionalForce (or, for the German NA checks, the model's own NEd). It formats them
 * through the unit converters passed in and labels them with braced subscript symbols such as
 * M_{y,Ed}. The model's GetLocationString entry is appended after the force entries, and
 * CombineStrings merges the list into the returned string. Depending on the overload, a component
 * is listed unconditionally, only when non-zero, or, for axial force in some checks, only when
 * negative. The shear base types dispatch to their axis-specific overloads, and the combined
 * axial-and-bending checks share two private helpers at the end.
 */
using BelveZa.Library.Models;
using BelveZa.Timber.DesktopUI.Library.Extensions;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_2_Tension;
using BelveZa.Timber.Library.EN1995_1_1.Section7_2_Deflection;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_4_Compression;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_6_Bending;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_7_Shear;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_8_Torsion;
using BelveZa.Timber.Library.EN1995_1_1.Section6_2_3_CombinedBendingTension;
using BelveZa.Timber.Library.EN1995_1_1.Section6_2_4_CombinedBendingCompression;
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_2_Buckling;
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_3_LTB;
using BelveZa.Timber.Library.EN1995_1_1.Section6_4_2_SingleTaperedBeams;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Bending;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Buckling;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.CombinedBendingCompression;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.CombinedBendingTension;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Compression;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.LTB;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Shear;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Tension;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Torsion;
using BelveZa.Timber.Library.GlobalStability.GeneralMethod;
using BelveZa.Timber.Library.GlobalStability.Imperfections.CombinedBendingCompresison;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;
using System.Collections.Generic;
using SectionalForce = BelveZa.Timber.Library.Models.SectionalForce;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions
{
    /// <summary>
    /// Extension methods bind by the compile-time type of the receiver, so a caller holding a
    /// concrete check model gets the matching overload. A caller holding only Section6_1_7Base or
    /// Section6_1_7ShearBase_Fire reaches the axis-specific shear overloads through the two
    /// dispatching methods.
    /// </summary>
    public static class SectionalForceLocationStringExtensions
    {
        /// <summary>
        /// Axial check: N_{Ed} is listed even when it is zero, followed by the location entry.
        /// BeamSection and its SectionalForce must both be set. The null-forgiving operators only
        /// silence the compiler, so a null here throws NullReferenceException at run time.
        /// </summary>
        public static string GetSectionalForceLocationString(this Section6_1_2 model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter)
        {
            List<string> strings = new();
            strings.Add("N_{Ed} = " + forceConverter.GetDisplayString(model.BeamSection!.SectionalForce!.NEd));
            // The location entry is appended after the force entries, as in every overload here,
            // and CombineStrings turns the list into the single returned string.
            strings.Add(model.GetLocationString(loadCombination, xAxesConverter));
            return strings.CombineStrings();
        }

        /// <summary>
        /// Produces the same two entries as the Section6_1_2 overload, for the fire tension model:
        /// N_{Ed} unconditionally, then the location.
        /// </summary>
        public static string GetSectionalForceLocationString(this Section6_1_2_Tension_Fire model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter)
        {
            List<string> strings = new();
            strings.Add("N_{Ed} = " + forceConverter.GetDisplayString(model.BeamSection!.SectionalForce!.NEd));
            strings.Add(model.GetLocationString(loadCombination, xAxesConverter));
            return strings.CombineStrings();
        }

        /// <summary>
        /// Compression uses the same layout as tension: the axial force is always listed, with no
        /// zero or sign filtering.
        /// </summary>
        public static string GetSectionalForceLocationString(this Section6_1_4 model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter)
        {
            List<string> strings = new();
            strings.Add("N_{Ed} = " + forceConverter.GetDisplayString(model.BeamSection!.SectionalForce!.NEd));
            strings.Add(model.GetLocationString(loadCombination, xAxesConverter));
            return strings.CombineStrings();
        }
        /// <summary>
        /// Fire compression follows the same unconditional N_{Ed} plus location pattern.
        /// </summary>
        public static string GetSectionalForceLocationString(this Section6_1_4_Compression_Fire model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter)
        {
            List<string> strings = new();
            strings.Add("N_{Ed} = " + forceConverter.GetDisplayString(model.BeamSection!.SectionalForce!.NEd));
            strings.Add(model.GetLocationString(loadCombination, xAxesConverter));
            return strings.CombineStrings();
        }

        /// <summary>
        /// Bending: each moment component is listed only when it differs from zero, so a beam bent
        /// about one axis shows a single moment. Example: MyEd = 15 and MzEd = 0 give only the
        /// M_{y,Ed} entry followed by the location; with both zero, only the location remains. The
        /// test is an exact comparison against zero, so even a tiny non-zero value is shown.
        /// </summary>
        public static string GetSectionalForceLocationString(this Section6_1_6 model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<BendingMoment> bendingMomentConverter)
        {
            List<string> strings = new();
            if (model.BeamSection!.SectionalForce!.MyEd != 0)
                strings.Add("M_{y,Ed} = " + bendingMomentConverter.GetDisplayString(model.BeamSection!.SectionalForce!.MyEd));
            if (model.BeamSection!.SectionalForce!.MzEd != 0)
                strings.Add("M_{z,Ed} = " + bendingMomentConverter.GetDisplayString(model.BeamSection!.SectionalForce!.MzEd));
            strings.Add(model.GetLocationString(loadCombination, xAxesConverter));
            return strings.CombineStrings();
        }

        /// <summary>
        /// Applies the same moment filtering as the Section6_1_6 overload, here to the Section6_4_2
        /// model: M_{y,Ed} first, then M_{z,Ed}, each only when non-zero.
        /// </summary>
        public static string GetSectionalForceLocationString(this Section6_4_2 model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<BendingMoment> bendingMomentConverter)
        {
            List<string> strings = new();
            if (model.BeamSection!.SectionalForce!.MyEd != 0)
                strings.Add("M_{y,Ed} = " + bendingMomentConverter.GetDisplayString(model.BeamSection!.SectionalForce!.MyEd));
            if (model.BeamSection!.SectionalForce!.MzEd != 0)
                strings.Add("M_{z,Ed} = " + bendingMomentConverter.GetDisplayString(model.BeamSection!.SectionalForce!.MzEd));
            strings.Add(model.GetLocationString(loadCombination, xAxesConverter));
            return strings.CombineStrings();
        }

        /// <summary>
        /// The fire bending overload repeats the Section6_1_6 logic line for line, so a change to
        /// one should normally be mirrored in the other.
        /// </summary>
        public static string GetSectionalForceLocationString(this Section6_1_6Bending_Fire model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<BendingMoment> bendingMomentConverter)
        {
            List<string> strings = new();
            if (model.BeamSection!.SectionalForce!.MyEd != 0)
                strings.Add("M_{y,Ed} = " + bendingMomentConverter.GetDisplayString(model.BeamSection!.SectionalForce!.MyEd));
            if (model.BeamSection!.SectionalForce!.MzEd != 0)
                strings.Add("M_{z,Ed} = " + bendingMomentConverter.GetDisplayString(model.BeamSection!.SectionalForce!.MzEd));
            strings.Add(model.GetLocationString(loadCombination, xAxesConverter));
            return strings.CombineStrings();
        }

        /// <summary>
        /// Dispatcher for callers that hold the shear check only as Section6_1_7Base. The pattern
        /// match binds the concrete subtype, so the following call resolves at compile time to the
        /// axis overload instead of back to this method; calling it on the base-typed variable
        /// would recurse. A subclass of either axis type matches that axis's branch, and any other
        /// subtype throws a plain System.Exception.
        /// </summary>
        public static string GetSectionalForceLocationString(this Section6_1_7Base model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter)
        {
            if (model is Section6_1_7YAxis Section6_1_7YAxis)
                return Section6_1_7YAxis.GetSectionalForceLocationString(loadCombination, xAxesConverter, forceConverter);
            if (model is Section6_1_7ZAxis Section6_1_7ZAxis)
                return Section6_1_7ZAxis.GetSectionalForceLocationString(loadCombination, xAxesConverter, forceConverter);
            throw new Exception("Unknown Section6_1_7Base type");
        }

        /// <summary>
        /// Shear in y: V_{y,Ed} is listed unconditionally. BeamSection is read through a cast to
        /// Section6_1_7Base, so the member is resolved on the base type whatever the subtype itself
        /// declares under that name.
        /// </summary>
        public static string GetSectionalForceLocationString(this Section6_1_7YAxis model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter)
        {
            List<string> strings = new();
            strings.Add("V_{y,Ed} = " + forceConverter.GetDisplayString(((Section6_1_7Base)model).BeamSection!.SectionalForce!.VyEd));
            strings.Add(model.GetLocationString(loadCombination, xAxesConverter));
            return strings.CombineStrings();
        }
        /// <summary>
        /// Shear in z mirrors the y overload, reading VzEd through the same base-type cast and
        /// listing it even when zero.
        /// </summary>
        public static string GetSectionalForceLocationString(this Section6_1_7ZAxis model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter)
        {
            List<string> strings = new();
            strings.Add("V_{z,Ed} = " + forceConverter.GetDisplayString(((Section6_1_7Base)model).BeamSection!.SectionalForce!.VzEd));
            strings.Add(model.GetLocationString(loadCombination, xAxesConverter));
            return strings.CombineStrings();
        }

        /// <summary>
        /// Mirrors the Section6_1_7Base dispatcher for the fire shear types. Subclasses of either
        /// fire axis type take that branch, and anything else throws with the same message text as
        /// the non-fire dispatcher.
        /// </summary>
        public static string GetSectionalForceLocationString(this Section6_1_7ShearBase_Fire model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter)
        {
            if (model is Section6_1_7ShearYAxis_Fire Section6_1_7ShearYAxis_Fire)
                return Section6_1_7ShearYAxis_Fire.GetSectionalForceLocationString(loadCombination, xAxesConverter, forceConverter);
            if (model is Section6_1_7ShearZAxis_Fire Section6_1_7ShearZAxis_Fire)
                return Section6_1_7ShearZAxis_Fire.GetSectionalForceLocationString(loadCombination, xAxesConverter, forceConverter);
            throw new Exception("Unknown Section6_1_7Base type");
        }

        /// <summary>
        /// Fire shear in y: V_{y,Ed} is read through a cast to Section6_1_7ShearBase_Fire and
        /// listed unconditionally, then the location.
        /// </summary>
        public static string GetSectionalForceLocationString(this Section6_1_7ShearYAxis_Fire model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter)
        {
            List<string> strings = new();
            strings.Add("V_{y,Ed} = " + forceConverter.GetDisplayString(((Section6_1_7ShearBase_Fire)model).BeamSection!.SectionalForce!.VyEd));
            strings.Add(model.GetLocationString(loadCombination, xAxesConverter));
            return strings.CombineStrings();
        }
        /// <summary>
        /// Fire shear in z: V_{z,Ed} is read through the fire base-type cast and listed
        /// unconditionally.
        /// </summary>
        public static string GetSectionalForceLocationString(this Section6_1_7ShearZAxis_Fire model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter)
        {
            List<string> strings = new();
            strings.Add("V_{z,Ed} = " + forceConverter.GetDisplayString(((Section6_1_7ShearBase_Fire)model).BeamSection!.SectionalForce!.VzEd));
            strings.Add(model.GetLocationString(loadCombination, xAxesConverter));
            return strings.CombineStrings();
        }

        /// <summary>
        /// Torsion: the torsional moment is taken from MxEd, labelled T_{Ed}, and formatted with
        /// the bending-moment converter because it is a moment quantity. It is listed even when it
        /// is zero.
        /// </summary>
        public static string GetSectionalForceLocationString(this Section6_1_8 model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<BendingMoment> bendingMomentConverter)
        {
            List<string> strings = new();
            strings.Add("T_{Ed} = " + bendingMomentConverter.GetDisplayString(model.BeamSection!.SectionalForce!.MxEd));
            strings.Add(model.GetLocationString(loadCombination, xAxesConverter));
            return strings.CombineStrings();
        }
        /// <summary>
        /// The fire torsion overload uses the same MxEd-to-T_{Ed} mapping and moment converter as
        /// the Section6_1_8 overload.
        /// </summary>
        public static string GetSectionalForceLocationString(this Section6_1_8_Torsion_Fire model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<BendingMoment> bendingMomentConverter)
        {
            List<string> strings = new();
            strings.Add("T_{Ed} = " + bendingMomentConverter.GetDisplayString(model.BeamSection!.SectionalForce!.MxEd));
            strings.Add(model.GetLocationString(loadCombination, xAxesConverter));
            return strings.CombineStrings();
        }

        /// <summary>
        /// Combined shear lists both V_{y,Ed} and V_{z,Ed} unconditionally, y before z. The
        /// torsion-shear overload below differs: it drops zero components and puts z first.
        /// </summary>
        public static string GetSectionalForceLocationString(this CombinedShear model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter)
        {
            List<string> strings = new();
            strings.Add("V_{y,Ed} = " + forceConverter.GetDisplayString(model.BeamSection!.SectionalForce!.VyEd));
            strings.Add("V_{z,Ed} = " + forceConverter.GetDisplayString(model.BeamSection!.SectionalForce!.VzEd));
            strings.Add(model.GetLocationString(loadCombination, xAxesConverter));
            return strings.CombineStrings();
        }
        /// <summary>
        /// Fire combined shear keeps the same unconditional y-then-z order as CombinedShear.
        /// </summary>
        public static string GetSectionalForceLocationString(this CombinedShear_Fire model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter)
        {
            List<string> strings = new();
            strings.Add("V_{y,Ed} = " + forceConverter.GetDisplayString(model.BeamSection!.SectionalForce!.VyEd));
            strings.Add("V_{z,Ed} = " + forceConverter.GetDisplayString(model.BeamSection!.SectionalForce!.VzEd));
            strings.Add(model.GetLocationString(loadCombination, xAxesConverter));
            return strings.CombineStrings();
        }

        /// <summary>
        /// Combined torsion and shear takes two converters: force for the shear components and
        /// bending moment for torsion. V_{z,Ed}, V_{y,Ed} and T_{Ed} each appear only when
        /// non-zero, in that order. Example: VzEd = 8, VyEd = 0 and MxEd = 0.5 give the V_{z,Ed}
        /// and T_{Ed} entries, then the location.
        /// </summary>
        public static string GetSectionalForceLocationString(this CombinedTorsionShear model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter, IUnitConverter<BendingMoment> bendingMomentConverter)
        {
            List<string> strings = new();
            if (model.BeamSection!.SectionalForce!.VzEd != 0)
                strings.Add("V_{z,Ed} = " + forceConverter.GetDisplayString(model.BeamSection!.SectionalForce!.VzEd));
            if (model.BeamSection!.SectionalForce!.VyEd != 0)
                strings.Add("V_{y,Ed} = " + forceConverter.GetDisplayString(model.BeamSection!.SectionalForce!.VyEd));
            if (model.BeamSection!.SectionalForce!.MxEd != 0)
                strings.Add("T_{Ed} = " + bendingMomentConverter.GetDisplayString(model.BeamSection!.SectionalForce!.MxEd));
            strings.Add(model.GetLocationString(loadCombination, xAxesConverter));
            return strings.CombineStrings();
        }
        /// <summary>
        /// The fire torsion-shear overload uses the same filters and z, y, T order as
        /// CombinedTorsionShear.
        /// </summary>
        public static string GetSectionalForceLocationString(this CombinedTorsionShear_Fire model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter, IUnitConverter<BendingMoment> bendingMomentConverter)
        {
            List<string> strings = new();
            if (model.BeamSection!.SectionalForce!.VzEd != 0)
                strings.Add("V_{z,Ed} = " + forceConverter.GetDisplayString(model.BeamSection!.SectionalForce!.VzEd));
            if (model.BeamSection!.SectionalForce!.VyEd != 0)
                strings.Add("V_{y,Ed} = " + forceConverter.GetDisplayString(model.BeamSection!.SectionalForce!.VyEd));
            if (model.BeamSection!.SectionalForce!.MxEd != 0)
                strings.Add("T_{Ed} = " + bendingMomentConverter.GetDisplayString(model.BeamSection!.SectionalForce!.MxEd));
            strings.Add(model.GetLocationString(loadCombination, xAxesConverter));
            return strings.CombineStrings();
        }

        /// <summary>
        /// Combined bending and tension delegates to GetAxialLoadAndBendingLocationString, which
        /// lists N_{Ed}, M_{y,Ed} and M_{z,Ed} whenever each is non-zero, whatever its sign.
        /// </summary>
        public static string GetSectionalForceLocationString(this Section6_2_3 model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter, IUnitConverter<BendingMoment> bendingMomentConverter)
        {
            return model.GetAxialLoadAndBendingLocationString(loadCombination, xAxesConverter, forceConverter, bendingMomentConverter);
        }
        /// <summary>
        /// The fire counterpart of combined bending and tension uses the same shared helper, so
        /// both produce identical layouts.
        /// </summary>
        public static string GetSectionalForceLocationString(this Section6_2_3Fire model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter, IUnitConverter<BendingMoment> bendingMomentConverter)
        {
            return model.GetAxialLoadAndBendingLocationString(loadCombination, xAxesConverter, forceConverter, bendingMomentConverter);
        }

        /// <summary>
        /// Combined bending and compression also uses the shared helper, so a non-zero NEd is shown
        /// here whatever its sign.
        /// </summary>
        public static string GetSectionalForceLocationString(this Section6_2_4 model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter, IUnitConverter<BendingMoment> bendingMomentConverter)
        {
            return model.GetAxialLoadAndBendingLocationString(loadCombination, xAxesConverter, forceConverter, bendingMomentConverter);
        }
        /// <summary>
        /// The fire combined bending and compression overload uses the shared helper as well.
        /// </summary>
        public static string GetSectionalForceLocationString(this Section6_2_4Fire model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter, IUnitConverter<BendingMoment> bendingMomentConverter)
        {
            return model.GetAxialLoadAndBendingLocationString(loadCombination, xAxesConverter, forceConverter, bendingMomentConverter);
        }

        /// <summary>
        /// Buckling uses the shared axial-and-bending helper, listing any non-zero axial force and
        /// both moments.
        /// </summary>
        public static string GetSectionalForceLocationString(this Section6_3_2 model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter, IUnitConverter<BendingMoment> bendingMomentConverter)
        {
            return model.GetAxialLoadAndBendingLocationString(loadCombination, xAxesConverter, forceConverter, bendingMomentConverter);
        }
        /// <summary>
        /// Fire buckling uses the same shared helper.
        /// </summary>
        public static string GetSectionalForceLocationString(this Section6_3_2_Fire model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter, IUnitConverter<BendingMoment> bendingMomentConverter)
        {
            return model.GetAxialLoadAndBendingLocationString(loadCombination, xAxesConverter, forceConverter, bendingMomentConverter);
        }

        /// <summary>
        /// Lateral-torsional buckling shows only M_{y,Ed}, listed even when zero. NEd and MzEd are
        /// not shown for this check.
        /// </summary>
        public static string GetSectionalForceLocationString(this Section6_3_3 model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<BendingMoment> bendingMomentConverter)
        {
            List<string> strings = new();
            strings.Add("M_{y,Ed} = " + bendingMomentConverter.GetDisplayString(model.BeamSection!.SectionalForce!.MyEd));
            strings.Add(model.GetLocationString(loadCombination, xAxesConverter));
            return strings.CombineStrings();
        }
        /// <summary>
        /// Fire LTB matches the Section6_3_3 overload: M_{y,Ed} unconditionally, then the location.
        /// </summary>
        public static string GetSectionalForceLocationString(this Section6_3_3_LTB_Fire model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<BendingMoment> bendingMomentConverter)
        {
            List<string> strings = new();
            strings.Add("M_{y,Ed} = " + bendingMomentConverter.GetDisplayString(model.BeamSection!.SectionalForce!.MyEd));
            strings.Add(model.GetLocationString(loadCombination, xAxesConverter));
            return strings.CombineStrings();
        }

        /// <summary>
        /// Combined LTB and buckling lists N_{Ed} and M_{y,Ed}, each only when non-zero. M_{z,Ed}
        /// is never listed here, which is what separates this overload from the shared
        /// axial-and-bending helper.
        /// </summary>
        public static string GetSectionalForceLocationString(this Section6_3_3_CombinedLTBAndBuckling model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter, IUnitConverter<BendingMoment> bendingMomentConverter)
        {
            List<string> strings = new();
            if (model.BeamSection!.SectionalForce!.NEd != 0)
                strings.Add("N_{Ed} = " + forceConverter.GetDisplayString(model.BeamSection!.SectionalForce!.NEd));
            if (model.BeamSection!.SectionalForce!.MyEd != 0)
                strings.Add("M_{y,Ed} = " + bendingMomentConverter.GetDisplayString(model.BeamSection!.SectionalForce!.MyEd));
            strings.Add(model.GetLocationString(loadCombination, xAxesConverter));
            return strings.CombineStrings();
        }
        /// <summary>
        /// The fire combined LTB and buckling overload uses the same N and My filtering, again
        /// without Mz.
        /// </summary>
        public static string GetSectionalForceLocationString(this Section6_3_3CombinedLTBAndBuckling_Fire model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter, IUnitConverter<BendingMoment> bendingMomentConverter)
        {
            List<string> strings = new();
            if (model.BeamSection!.SectionalForce!.NEd != 0)
                strings.Add("N_{Ed} = " + forceConverter.GetDisplayString(model.BeamSection!.SectionalForce!.NEd));
            if (model.BeamSection!.SectionalForce!.MyEd != 0)
                strings.Add("M_{y,Ed} = " + bendingMomentConverter.GetDisplayString(model.BeamSection!.SectionalForce!.MyEd));
            strings.Add(model.GetLocationString(loadCombination, xAxesConverter));
            return strings.CombineStrings();
        }

        /// <summary>
        /// The German NA variant reads the axial force from the model's own NEd property, not from
        /// BeamSection.SectionalForce, and lists it only when it is strictly negative; zero and
        /// positive values are omitted. Moments come from the sectional force and are listed when
        /// non-zero. Example: model.NEd = -40, MyEd = 0 and MzEd = 3 give N_{Ed} and M_{z,Ed}, then
        /// the location.
        /// </summary>
        public static string GetSectionalForceLocationString(this Section6_3_3_GermanNA model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter, IUnitConverter<BendingMoment> bendingMomentConverter)
        {
            List<string> strings = new();
            // This check does not touch BeamSection, but the moment lines below still dereference
            // BeamSection and SectionalForce, so both must be set.
            if (model.NEd < 0)
                strings.Add("N_{Ed} = " + forceConverter.GetDisplayString(model.NEd));
            if (model.BeamSection!.SectionalForce!.MyEd != 0)
                strings.Add("M_{y,Ed} = " + bendingMomentConverter.GetDisplayString(model.BeamSection!.SectionalForce!.MyEd));
            if (model.BeamSection!.SectionalForce!.MzEd != 0)
                strings.Add("M_{z,Ed} = " + bendingMomentConverter.GetDisplayString(model.BeamSection!.SectionalForce!.MzEd));
            strings.Add(model.GetLocationString(loadCombination, xAxesConverter));
            return strings.CombineStrings();
        }
        /// <summary>
        /// The fire German NA overload has the same filters, including the negative-only test on
        /// the model's own NEd.
        /// </summary>
        public static string GetSectionalForceLocationString(this Section6_3_3_GermanNAFire model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter, IUnitConverter<BendingMoment> bendingMomentConverter)
        {
            List<string> strings = new();
            if (model.NEd < 0)
                strings.Add("N_{Ed} = " + forceConverter.GetDisplayString(model.NEd));
            if (model.BeamSection!.SectionalForce!.MyEd != 0)
                strings.Add("M_{y,Ed} = " + bendingMomentConverter.GetDisplayString(model.BeamSection!.SectionalForce!.MyEd));
            if (model.BeamSection!.SectionalForce!.MzEd != 0)
                strings.Add("M_{z,Ed} = " + bendingMomentConverter.GetDisplayString(model.BeamSection!.SectionalForce!.MzEd));
            strings.Add(model.GetLocationString(loadCombination, xAxesConverter));
            return strings.CombineStrings();
        }

        /// <summary>
        /// Deflection: UyEd and UzEd are displacements, formatted with GeometryConverter. That
        /// length converter is separate from xAxesConverter, so displacement and position along the
        /// member can be shown in different length units. Each displacement appears only when
        /// non-zero.
        /// </summary>
        public static string GetSectionalForceLocationString(this SE_DeflectionBase model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Lenght> GeometryConverter)
        {
            List<string> strings = new();
            if (model.BeamSection!.SectionalForce!.UyEd != 0)
                strings.Add("U_{y,Ed} = " + GeometryConverter.GetDisplayString(model.BeamSection!.SectionalForce!.UyEd));
            if (model.BeamSection!.SectionalForce!.UzEd != 0)
                strings.Add("U_{z,Ed} = " + GeometryConverter.GetDisplayString(model.BeamSection!.SectionalForce!.UzEd));
            strings.Add(model.GetLocationString(loadCombination, xAxesConverter));
            return strings.CombineStrings();
        }

        /// <summary>
        /// General method: NEd is listed only when negative and moments only when non-zero, all
        /// read from BeamSection.SectionalForce. The German NA overloads differ by reading NEd from
        /// the model itself.
        /// </summary>
        public static string GetSectionalForceLocationString(this DecoupledGeneralMethod model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter, IUnitConverter<BendingMoment> bendingMomentConverter)
        {
            List<string> strings = new();
            if (model.BeamSection!.SectionalForce!.NEd < 0)
                strings.Add("N_{Ed} = " + forceConverter.GetDisplayString(model.BeamSection!.SectionalForce!.NEd));
            if (model.BeamSection!.SectionalForce!.MyEd != 0)
                strings.Add("M_{y,Ed} = " + bendingMomentConverter.GetDisplayString(model.BeamSection!.SectionalForce!.MyEd));
            if (model.BeamSection!.SectionalForce!.MzEd != 0)
                strings.Add("M_{z,Ed} = " + bendingMomentConverter.GetDisplayString(model.BeamSection!.SectionalForce!.MzEd));
            strings.Add(model.GetLocationString(loadCombination, xAxesConverter));
            return strings.CombineStrings();
        }
        /// <summary>
        /// The fire general method repeats the negative-only axial filter and the non-zero moment
        /// filters of DecoupledGeneralMethod.
        /// </summary>
        public static string GetSectionalForceLocationString(this DecoupledGeneralMethodFire model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter, IUnitConverter<BendingMoment> bendingMomentConverter)
        {
            List<string> strings = new();
            if (model.BeamSection!.SectionalForce!.NEd < 0)
                strings.Add("N_{Ed} = " + forceConverter.GetDisplayString(model.BeamSection!.SectionalForce!.NEd));
            if (model.BeamSection!.SectionalForce!.MyEd != 0)
                strings.Add("M_{y,Ed} = " + bendingMomentConverter.GetDisplayString(model.BeamSection!.SectionalForce!.MyEd));
            if (model.BeamSection!.SectionalForce!.MzEd != 0)
                strings.Add("M_{z,Ed} = " + bendingMomentConverter.GetDisplayString(model.BeamSection!.SectionalForce!.MzEd));
            strings.Add(model.GetLocationString(loadCombination, xAxesConverter));
            return strings.CombineStrings();
        }

        /// <summary>
        /// Linear summation uses the same rules as the general method: a negative NEd is shown,
        /// while a zero or positive NEd is dropped, and moments are shown when non-zero.
        /// </summary>
        public static string GetSectionalForceLocationString(this LinearSummation model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter, IUnitConverter<BendingMoment> bendingMomentConverter)
        {
            List<string> strings = new();
            if (model.BeamSection!.SectionalForce!.NEd < 0)
                strings.Add("N_{Ed} = " + forceConverter.GetDisplayString(model.BeamSection!.SectionalForce!.NEd));
            if (model.BeamSection!.SectionalForce!.MyEd != 0)
                strings.Add("M_{y,Ed} = " + bendingMomentConverter.GetDisplayString(model.BeamSection!.SectionalForce!.MyEd));
            if (model.BeamSection!.SectionalForce!.MzEd != 0)
                strings.Add("M_{z,Ed} = " + bendingMomentConverter.GetDisplayString(model.BeamSection!.SectionalForce!.MzEd));
            strings.Add(model.GetLocationString(loadCombination, xAxesConverter));
            return strings.CombineStrings();
        }
        /// <summary>
        /// Fire linear summation matches LinearSummation entry for entry.
        /// </summary>
        public static string GetSectionalForceLocationString(this LinearSummationFire model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter, IUnitConverter<BendingMoment> bendingMomentConverter)
        {
            List<string> strings = new();
            if (model.BeamSection!.SectionalForce!.NEd < 0)
                strings.Add("N_{Ed} = " + forceConverter.GetDisplayString(model.BeamSection!.SectionalForce!.NEd));
            if (model.BeamSection!.SectionalForce!.MyEd != 0)
                strings.Add("M_{y,Ed} = " + bendingMomentConverter.GetDisplayString(model.BeamSection!.SectionalForce!.MyEd));
            if (model.BeamSection!.SectionalForce!.MzEd != 0)
                strings.Add("M_{z,Ed} = " + bendingMomentConverter.GetDisplayString(model.BeamSection!.SectionalForce!.MzEd));
            strings.Add(model.GetLocationString(loadCombination, xAxesConverter));
            return strings.CombineStrings();
        }

        /// <summary>
        /// Builds the shared force list for the axial-and-bending checks without the location
        /// entry, so the caller can append it. NEd is kept for any non-zero value, positive or
        /// negative, which differs from the general-method and linear-summation overloads. Example:
        /// NEd = 0, MyEd = 12 and MzEd = -4 yield two entries, M_{y,Ed} then M_{z,Ed}. Each call
        /// returns a new list, so the caller's appending has no effect on later calls.
        /// </summary>
        private static List<string> AxialLoadAndBendingStrings(SectionalForce sectionalForce, IUnitConverter<Force> forceConverter, IUnitConverter<BendingMoment> bendingMomentConverter)
        {
            List<string> strings = [];

            if (sectionalForce.NEd != 0)
                strings.Add("N_{Ed} = " + forceConverter.GetDisplayString(sectionalForce.NEd));
            if (sectionalForce.MyEd != 0)
                strings.Add("M_{y,Ed} = " + bendingMomentConverter.GetDisplayString(sectionalForce.MyEd));
            if (sectionalForce.MzEd != 0)
                strings.Add("M_{z,Ed} = " + bendingMomentConverter.GetDisplayString(sectionalForce.MzEd));

            return strings;
        }

        /// <summary>
        /// Private extension on ITimberCalculation, shared by the Section6_2_3, Section6_2_4 and
        /// Section6_3_2 overloads and their fire counterparts. It relies only on BeamSection and
        /// GetLocationString being reachable through the interface. The sectional force must be
        /// non-null, because it is passed on with the null-forgiving operator and dereferenced in
        /// AxialLoadAndBendingStrings.
        /// </summary>
        private static string GetAxialLoadAndBendingLocationString(this ITimberCalculation model, LoadCombination loadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter, IUnitConverter<BendingMoment> bendingMomentConverter)
        {
            List<string> strings = AxialLoadAndBendingStrings(model.BeamSection!.SectionalForce!, forceConverter, bendingMomentConverter);
            strings.Add(model.GetLocationString(loadCombination, xAxesConverter));
            return strings.CombineStrings();
        }
    }
}
