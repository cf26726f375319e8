/*
 * Records where a design check applies, as latex input items plus an optional location text, and
 * joins them into one comma-separated display line.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Library.Models.Equations
{
    public sealed class LocationInfo
    {
        public static LocationInfo For(params DetailItem[] inputs) => new LocationInfo(inputs);
        public static LocationInfo For(string location, params DetailItem[] inputs) => new LocationInfo(inputs, location);

        public static LocationInfo ForBeamLocation(string xDisplay, string loadCombinationName)
        {
            bool hasLoadCase = !string.IsNullOrWhiteSpace(loadCombinationName);

            // For example, ("2.5 m", "C1") gives "x = 2.5 m, C1", and a blank x gives just "C1".
            // When both are blank the result is an empty string, which ToDisplayString then skips.
            string location = !string.IsNullOrWhiteSpace(xDisplay)
                ? hasLoadCase
                    ? $"x = {xDisplay}, {loadCombinationName}"
                    : $"x = {xDisplay}"
                : hasLoadCase
                    ? loadCombinationName
                    : string.Empty;
            
            return new LocationInfo(location: location);
        }
        public LocationInfo(IReadOnlyList<DetailItem>? inputs = null, string? location = null)
        {
            Inputs = inputs ?? Array.Empty<DetailItem>();
            Location = location;
        }

        public IReadOnlyList<DetailItem> Inputs { get; }

        public string? Location { get; }

        public string ToDisplayString()
        {
            IEnumerable<string> parts = Inputs.Select(i => i.Latex);

            // Blank locations are skipped so that no trailing comma appears; inputs a and b with
            // location L give "a, b, L".
            if (!string.IsNullOrWhiteSpace(Location))
                parts = parts.Append(Location!);

            return string.Join(", ", parts);
        }
    }
}
