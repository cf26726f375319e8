/*
 * Builds the fire-design helpers for a concrete section and uses them to produce its reduced
 * section. The design code supplies the Annex A object, the concrete fire parameter table and the
 * Section 3.2.3 object. The Annex A object and the table feed the damaged-zones factory, and all
 * of these plus the original section go into one ReducedConcreteSectionHelpers.
 */
using BelveZa.Concrete.Library.EN1992_1_2.AnnexA_Temperature;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexB_SimplifiedMethods;
using BelveZa.Concrete.Library.EN1992_1_2.Helpers;
using BelveZa.Concrete.Library.EN1992_1_2.Section3_2_2_Concrete;
using BelveZa.Concrete.Library.EN1992_1_2.Section3_2_3_ReinforcingSteel;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections.Fire;
using BelveZa.Concrete.Library.Models.Settings;

namespace BelveZa.Concrete.Library.Services {
    public static class ReducedConcreteSectionService {
        /// <summary>
        /// Gives the same result as building the helpers with these arguments and calling
        /// GetReducedConcreteSection on them. Callers that need other helper results can call
        /// GetReducedConcreteSectionHelpers directly.
        /// </summary>
        public static IConcreteSection GetReducedConcreteSection(IConcreteSection concreteSection, DesignCode designCode, FireSettings fireSettings) {
            var helpers = GetReducedConcreteSectionHelpers(concreteSection, designCode, fireSettings);
            IConcreteSectionFire reducedConcreteSection = helpers.GetReducedConcreteSection();
            return reducedConcreteSection;
        }
        public static ReducedConcreteSectionHelpers GetReducedConcreteSectionHelpers(IConcreteSection concreteSection, DesignCode designCode, FireSettings fireSettings) {
            AnnexA annexA = designCode.GetAnnexA(concreteSection, fireSettings);
            Table3_1_ConcreteFireParameters concreteFireParameters = designCode.GetSection3_2_2_ConcreteFireParameters();
            // The same parameter table instance goes to both the factory and the helpers, so both
            // work from one set of concrete fire values.
            IDamagedZonesCalculator damagedZonesCalculator = IDamagedZonesCalculator.DamagedZonesCalculatorFactory(annexA, concreteSection, fireSettings, null, concreteFireParameters);
            Section3_2_3 section3_2_3 = designCode.GetSection3_2_3();
            var helpers = new ReducedConcreteSectionHelpers(annexA,
                                                            damagedZonesCalculator,
                                                            section3_2_3,
                                                            concreteSection,
                                                            concreteFireParameters);
            return helpers;
        }
    }
}
