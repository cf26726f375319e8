/*
 * Turns a support's three restraint codes into a drawable SupportShape. The static GetSupportShape
 * picks one concrete factory from the restraint letters, then calls that factory's protected
 * GetSupportShape to choose the shape class and how it handles rotation or position. Factories
 * hold no state, so a new one is made on each call.
 */
using DaldaVo.Graphics.Library.Enums;
using DaldaVo.Graphics.Library.Models.InputModels;
using DaldaVo.Graphics.Library.Models.Supports.SupportsFactories.FSpringNMNonSpring;
using DaldaVo.Graphics.Library.Models.Supports.SupportsFactories.MSpringNFNonSpring;
using DaldaVo.Graphics.Library.Models.Supports.SupportsFactories.NFixedFMNonSpring;
using DaldaVo.Graphics.Library.Models.Supports.SupportsFactories.NFreeFMNonSpring;
using DaldaVo.Graphics.Library.Models.Supports.SupportsFactories.NSpringFMNonSpring;
using DaldaVo.Graphics.Library.Models.Supports.SupportsFactories.TwoOrMoreSprings;
using DaldaVo.Graphics.Library.Models.Supports.Shapes;
using System;

namespace DaldaVo.Graphics.Library.Models.Supports.SupportsFactories
{
    internal abstract class SupportsFactory
    {
        /// <summary>
        /// Both steps run on every call, and an unknown restraint combination throws from
        /// GetSupportsFactory before any shape is built.
        /// </summary>
        internal static SupportShape GetSupportShape(SupportInput supportInput, Coordinate referenceCoordinate, PositionType positionType, double size)
        {
            var supportsFactory = GetSupportsFactory(supportInput);

            var supportShape = supportsFactory.GetSupportShape(referenceCoordinate, positionType, size);

            return supportShape;
        }

        /// <summary>
        /// The name is built in the order N, F, M: RestraintN giving X, RestraintF X and RestraintM
        /// F yields SupportsFactoryXXF. Reordering the appends would send combinations to the wrong
        /// factory.
        /// </summary>
        private static SupportsFactory GetSupportsFactory(SupportInput supportInput)
        {
            string supportFactoryClassTypeName = "SupportsFactory";

            supportFactoryClassTypeName += supportInput.RestraintN.GetShortDescription();
            supportFactoryClassTypeName += supportInput.RestraintF.GetShortDescription();
            supportFactoryClassTypeName += supportInput.RestraintM.GetShortDescription();

            // The cases cover 26 of the 27 three-letter combinations of X, F and S.
            // SupportsFactoryFFF, like any string not listed, falls through to the default and
            // throws.
            switch (supportFactoryClassTypeName)
            {
                case "SupportsFactoryXXX":
                    return new SupportsFactoryXXX();
                case "SupportsFactoryXXF":
                    return new SupportsFactoryXXF();
                case "SupportsFactoryXFX":
                    return new SupportsFactoryXFX();
                case "SupportsFactoryXFF":
                    return new SupportsFactoryXFF();

                case "SupportsFactoryFXX":
                    return new SupportsFactoryFXX();
                case "SupportsFactoryFFX":
                    return new SupportsFactoryFFX();
                case "SupportsFactoryFXF":
                    return new SupportsFactoryFXF();

                case "SupportsFactorySXX":
                    return new SupportsFactorySXX();
                case "SupportsFactorySXF":
                    return new SupportsFactorySXF();
                case "SupportsFactorySFX":
                    return new SupportsFactorySFX();
                case "SupportsFactorySFF":
                    return new SupportsFactorySFF();
                case "SupportsFactoryXSX":
                    return new SupportsFactoryXSX();
                case "SupportsFactoryXSF":
                    return new SupportsFactoryXSF();
                case "SupportsFactoryFSX":
                    return new SupportsFactoryFSX();
                case "SupportsFactoryFSF":
                    return new SupportsFactoryFSF();
                case "SupportsFactoryFFS":
                    return new SupportsFactoryFFS();
                case "SupportsFactoryFXS":
                    return new SupportsFactoryFXS();
                case "SupportsFactoryXFS":
                    return new SupportsFactoryXFS();
                case "SupportsFactoryXXS":
                    return new SupportsFactoryXXS();
                //2 Or More Springs
                case "SupportsFactoryFSS":
                    return new SupportsFactoryFSS();
                case "SupportsFactorySFS":
                    return new SupportsFactorySFS();
                case "SupportsFactorySSF":
                    return new SupportsFactorySSF();
                case "SupportsFactorySSS":
                    return new SupportsFactorySSS();
                case "SupportsFactorySSX":
                    return new SupportsFactorySSX();
                case "SupportsFactorySXS":
                    return new SupportsFactorySXS();
                case "SupportsFactoryXSS":
                    return new SupportsFactoryXSS();

                // The message carries the built name, which shows the exact letter combination
                // that had no factory.
                default:
                    throw new Exception("supportFactoryClassTypeName is not implemented - " + supportFactoryClassTypeName);
            }
        }

        /// <summary>
        /// Each concrete factory overrides this to pick the shape for its combination. It shares
        /// the static method's name but takes different parameters, so the two are overloads.
        /// </summary>
        protected abstract SupportShape GetSupportShape(Coordinate referenceCoordinate, PositionType positionType, double size);
    }
}
