/*
 * Builds load combinations from factored load groups, each tied to a national-annex duration
 * generator (EN, DKNA or SSNA) chosen by the factory method called. The factories only pick the
 * generator and forward their arguments, and the shorter internal constructor chains to the full
 * one with no leading type or duration. The combination's load duration is not stored: each read
 * of LoadDuration hands the member load groups to the stored generator. A display name is joined
 * from the group factors on each read.
 */
using MeltaZo.Library.Enums;
using MeltaZo.Library.Services.RecommendedLoadDuration;
using System.Collections.Generic;
using System.Linq;

namespace MeltaZo.Library.Models
{
    public class LoadCombination
    {
        /// <summary>
        /// EN factory without a leading load, so LeadingLoadGroupType and LeadingLoadGroupDuration
        /// stay null.
        /// </summary>
        public static LoadCombination Create_EN(
            string description,
            LoadCombinationType loadCombinationType,
            List<LoadGroupFactor> loadGroupFactors
            )
        {
            return new LoadCombination(
                description,
                loadCombinationType,
                loadGroupFactors,
                RecommendedLoadDurationGenerator.CreateEN());
        }

        public static LoadCombination Create_EN(
            string description,
            LoadCombinationType loadCombinationType,
            List<LoadGroupFactor> loadGroupFactors,
            LoadCaseType? leadingLoadCaseType,
            LoadDuration? leadingLoadDuration
            )
        {
            return new LoadCombination(
                description,
                loadCombinationType,
                loadGroupFactors,
                leadingLoadCaseType,
                leadingLoadDuration,
                RecommendedLoadDurationGenerator.CreateEN());
        }

        public static LoadCombination Create_DKNA(
            string description,
            LoadCombinationType type,
            List<LoadGroupFactor> loadGroupFactors
            )
        {
            return new LoadCombination(
                description,
                type,
                loadGroupFactors,
                RecommendedLoadDurationGenerator.CreateDKNA());
        }

        public static LoadCombination Create_DKNA(
            string description,
            LoadCombinationType type,
            List<LoadGroupFactor> loadGroupFactors,
            LoadCaseType? leadingLoadGroupType,
            LoadDuration? leadingLoadGroupDuration)
        {
            return new LoadCombination(
                description,
                type,
                loadGroupFactors,
                leadingLoadGroupType,
                leadingLoadGroupDuration,
                RecommendedLoadDurationGenerator.CreateDKNA());
        }

        public static LoadCombination Create_SSNA(
            string description,
            LoadCombinationType loadCombinationType,
            List<LoadGroupFactor> loadGroupFactors
            )
        {
            return new LoadCombination(
                description,
                loadCombinationType,
                loadGroupFactors,
                RecommendedLoadDurationGenerator.CreateSSNA());
        }

        /// <summary>
        /// The SSNA overloads are where the leading type has an effect, since GetLoadDuration
        /// passes LeadingLoadGroupType only to an SSNA generator.
        /// </summary>
        public static LoadCombination Create_SSNA(
            string description,
            LoadCombinationType loadCombinationType,
            List<LoadGroupFactor> loadGroupFactors,
            LoadCaseType? leadingLoadCaseType,
            LoadDuration? leadingLoadDuration)
        {
            return new LoadCombination(
                description,
                loadCombinationType,
                loadGroupFactors,
                leadingLoadCaseType,
                leadingLoadDuration,
                RecommendedLoadDurationGenerator.CreateSSNA());
        }

        internal LoadCombination(
            string description,
            LoadCombinationType type,
            List<LoadGroupFactor> loadGroupFactors,
            RecommendedLoadDurationGenerator recommendedLoadDurationGenerator)
            : this(description,
                  type,
                  loadGroupFactors,
                  null,
                  null,
                  recommendedLoadDurationGenerator)
        {
        }

        /// <summary>
        /// Stores the list reference as given, so later edits to the caller's list change
        /// LoadGroupFactors, LoadCombinationName and LoadDuration too.
        /// </summary>
        internal LoadCombination(
            string description,
            LoadCombinationType type,
            List<LoadGroupFactor> loadGroupFactors,
            LoadCaseType? leadingLoadGroupType,
            LoadDuration? leadingLoadGroupDuration,
            RecommendedLoadDurationGenerator recommendedLoadDurationGenerator)
        {
            Description = description;
            Type = type;
            LoadGroupFactors = loadGroupFactors;
            LeadingLoadGroupType = leadingLoadGroupType;
            LeadingLoadGroupDuration = leadingLoadGroupDuration;
            RecommendedLoadDurationGenerator = recommendedLoadDurationGenerator;
        }

        public string Description { get; }
        public LoadCombinationType Type { get; }
        public List<LoadGroupFactor> LoadGroupFactors { get; }
        public LoadCaseType? LeadingLoadGroupType { get; }
        public LoadDuration? LeadingLoadGroupDuration { get; }
        /// <summary>
        /// Recomputed on every read from the current factors. GetLoadDuration returns a
        /// non-nullable value, so this nullable property never yields null.
        /// </summary>
        public LoadDuration? LoadDuration => GetLoadDuration();

        /// <summary>
        /// Joins each factor's GroupName with " + ". For example, factors 1.2 on a
        /// DeadLoadPermanent group and 1.5 on a SnowLoad group give "1.2xDeadLoadPermanent +
        /// 1.5xSnowLoad" under a culture that uses a decimal point. An empty list gives an empty
        /// string.
        /// </summary>
        public string LoadCombinationName =>
            string.Join(" + ",
            LoadGroupFactors
            .Select(x => x.GroupName));

        /// <summary>
        /// Set once by the factory, this decides which duration rule GetLoadDuration applies.
        /// </summary>
        internal RecommendedLoadDurationGenerator RecommendedLoadDurationGenerator { get; }

        /// <summary>
        /// The SSNA generator is type-checked first because its overload also takes the leading
        /// load case type. Every other generator receives only the load groups, and
        /// LeadingLoadGroupDuration is not consulted in either branch.
        /// </summary>
        private LoadDuration GetLoadDuration()
        {
            // needed for SSNA, where leadingLoadGroup needs to be specified.
            if (RecommendedLoadDurationGenerator is RecommendedLoadDurationGenerator_SSNA recommendedLoadDurationGenerator_SSNA)
            {
                return recommendedLoadDurationGenerator_SSNA.GetLoadDuration(LoadGroupFactors.Select(x => x.LoadGroup), LeadingLoadGroupType);
            }

            return RecommendedLoadDurationGenerator!.GetLoadDuration(LoadGroupFactors.Select(x => x.LoadGroup));
        }

    }
}
