/*
 * Describes a named set of load cases that share one load case type, an optional load duration and
 * optional ψ0, ψ1 and ψ2 combination factors, plus a flag for combining with favourable dead load.
 * All values are fixed at construction. The shorter constructor leaves all three psi factors null.
 */
using MeltaZo.Library.Enums;
using System.Collections.Generic;

namespace MeltaZo.Library.Models
{
    public class LoadGroup : ILoadCaseTypeDuration
    {
        public LoadGroup(string name, List<LoadCase> loadCases, bool combineWithFavorableDeadLoad, LoadCaseType loadCaseType, LoadDuration? loadDuration)
            : this(name, loadCases, null, null, null, combineWithFavorableDeadLoad, loadCaseType, loadDuration)
        {

        }

        public LoadGroup(
            string name,
            List<LoadCase> loadCases,
            double? psi0,
            double? psi1,
            double? psi2,
            bool combineWithFavorableDeadLoad,
            LoadCaseType loadCaseType,
            LoadDuration? loadDuration)
        {
            Name = name;
            LoadCases = loadCases;
            Psi0 = psi0;
            Psi1 = psi1;
            Psi2 = psi2;
            CombineWithFavorableDeadLoad = combineWithFavorableDeadLoad;
            LoadCaseType = loadCaseType;
            LoadDuration = loadDuration;
        }

        public string Name { get; }
        public List<LoadCase> LoadCases { get; }
        public double? Psi0 { get; }
        public double? Psi1 { get; }
        public double? Psi2 { get; }
        public bool CombineWithFavorableDeadLoad { get; }
        public LoadCaseType LoadCaseType { get; }
        public LoadDuration? LoadDuration { get; }

        /// <summary>
        /// The text names only the load case type, so two groups of the same type print alike
        /// whatever their Name is.
        /// </summary>
        public override string ToString()
        {
            return $"LoadGroup - LoadCaseType - {LoadCaseType}";
        }
    }
}
