/*
 * Maps a free-text load case name to a LoadCaseType in two stages. GetLoadCaseTypeFromName first
 * tries case-insensitive prefix matches against a fixed pattern table. If none matches,
 * GuessLoadCaseType picks the key of the pattern with the smallest Levenshtein edit distance. Both
 * stages read the same shared static table, so a pattern added there affects both.
 */
using MeltaZo.Library.Enums;
using System;
using System.Collections.Generic;

namespace MeltaZo.Library.Helper
{
    public static class GuessLoadCaseTypeHelper
    {
        /// <summary>
        /// Live patterns all map to LiveLoadCategoryA, so other live categories are never returned.
        /// The table and every list are non-empty, so the fuzzy stage always picks some key. The
        /// overall result is therefore always one of these six types, never the VariableLoad
        /// starting value.
        /// </summary>
        static Dictionary<LoadCaseType, List<string>> _namePatterns = new Dictionary<LoadCaseType, List<string>>
        {
            { LoadCaseType.DeadLoadPermanent, new List<string> { "Dead", "egen", "DLP", "Gk", "g", "self", "grav"} },
            { LoadCaseType.SnowLoad,          new List<string> { "Snow", "S", "SL", "sk", "snø" } },
            { LoadCaseType.WindLoad,          new List<string> { "Wind", "WL", "W", "VL", "V", "vk", "wk", "Wind", "vind" } },
            { LoadCaseType.LiveLoadCategoryA, new List<string> { "Q", "QK", "live", "nytte" } },
            { LoadCaseType.AccidentalLoad,    new List<string> { "Ad", "Ulykke", "Påkørsel" } },
            { LoadCaseType.SeismicLoad,       new List<string> { "Seismic" } }
        };

        /// <summary>
        /// Blank or null names throw ArgumentException. "Selfweight" matches "self" and gives
        /// DeadLoadPermanent, and "S1" matches the single-letter "s" because a digit follows. "Sun"
        /// matches no prefix, because a letter follows "s", so it falls through to the
        /// edit-distance guess.
        /// </summary>
        public static LoadCaseType GetLoadCaseTypeFromName(string objectName)
        {
            if (string.IsNullOrWhiteSpace(objectName))
                throw new ArgumentException("objectName cannot be null or empty.");

            LoadCaseType loadCaseType = LoadCaseType.VariableLoad;
            string lowerCaseName = objectName.ToLower();
            bool foundDefiniteLoadCaseType = false;
            int i = 0;
            foreach (var namePattern in _namePatterns)
            {
                foreach (var pattern in namePattern.Value)
                {
                    // i is always 0 and every pattern is non-empty, so the first check is always
                    // true. Single-letter patterns such as "g", "s", "w", "v" and "q" only match
                    // when no letter follows them in the name, e.g. "S1" or "W".
                    if (i < pattern.Length && lowerCaseName.StartsWith(pattern.ToLower())
                        && (pattern.Length > 1 || lowerCaseName.Length == 1 || !char.IsLetter(lowerCaseName[1])))
                    {
                        // There is no break, so the last matching pattern in dictionary order
                        // wins. For "wind" the pattern "Wind" matches twice under WindLoad.
                        foundDefiniteLoadCaseType = true;
                        loadCaseType = namePattern.Key;
                    }
                }
            }
            if (foundDefiniteLoadCaseType)
            {
                return loadCaseType;
            }

            return GuessLoadCaseType(objectName);
        }


        static LoadCaseType GuessLoadCaseType(string objectName)
        {
            if (string.IsNullOrWhiteSpace(objectName))
                throw new ArgumentException("objectName cannot be null or empty.");

            string lowerCaseName = objectName.ToLower();
            LoadCaseType bestMatch = LoadCaseType.VariableLoad;
            // Starting at int.MaxValue makes the first pattern always win the first comparison;
            // the strict less-than keeps the earliest pattern in enumeration order on ties.
            int minDistance = int.MaxValue;

            foreach (var namePattern in _namePatterns)
            {
                foreach (var pattern in namePattern.Value)
                {
                    // Example: "wnd" has no prefix match and is one insertion from "wind", while
                    // no pattern is nearer, so the result is WindLoad.
                    int distance = LevenshteinDistance(lowerCaseName, pattern.ToLower());
                    if (distance < minDistance)
                    {
                        minDistance = distance;
                        bestMatch = namePattern.Key;
                    }
                }
            }

            return bestMatch;
        }

        /// <summary>
        /// Classic dynamic-programming edit distance. distances[i, j] is the cost of turning the
        /// first i characters of a into the first j of b, with insertion, deletion and substitution
        /// each costing 1.
        /// </summary>
        private static int LevenshteinDistance(string a, string b)
        {
            if (string.IsNullOrEmpty(a)) return b.Length;
            if (string.IsNullOrEmpty(b)) return a.Length;

            int[,] distances = new int[a.Length + 1, b.Length + 1];

            for (int i = 0; i <= a.Length; i++) distances[i, 0] = i;
            for (int j = 0; j <= b.Length; j++) distances[0, j] = j;

            for (int i = 1; i <= a.Length; i++)
            {
                for (int j = 1; j <= b.Length; j++)
                {
                    int cost = (b[j - 1] == a[i - 1]) ? 0 : 1;
                    distances[i, j] = Math.Min(Math.Min(
                        distances[i - 1, j] + 1,
                        distances[i, j - 1] + 1),
                        distances[i - 1, j - 1] + cost);
                }
            }

            return distances[a.Length, b.Length];
        }
    }


}
