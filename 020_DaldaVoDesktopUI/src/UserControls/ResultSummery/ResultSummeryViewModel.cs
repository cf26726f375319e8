/*
 * Turns a result summary into a display record with a title, a value string and a colour name,
 * picking the formatting by the summary's runtime type. ULS, ALS and Fire share the utilization
 * formatting. Deflection, relative stress and crack width each format their own quantity. Colour
 * is Red or Green from IsOkay, except for deflection, which is Black when it has no limit.
 */
using static DaldaVo.DesktopUI.Services.UnitService;
using DaldaVo.Library.Models.Results.Summeries;

namespace DaldaVo.DesktopUI.UserControls.ResultSummery
{
    public class ResultSummeryViewModel
    {
        internal static ResultSummeryViewModel GetResultSummeryViewModel(IResultSummery resultSummery)
        {
            // The first matching type pattern wins, and any summary type not listed throws
            // ArgumentException.
            return resultSummery switch
            {
                SLSDeflectionSummery sLSDeflectionSummery => GetResultSummeryViewModelAsSLSDeflectionSummery(sLSDeflectionSummery),
                ULSSummery uLSSummery => GetResultSummeryViewModelAsULSSummery(uLSSummery),
                ALSSummery aLSSummery => GetResultSummeryViewModelAsALSSummery(aLSSummery),
                FireSummery fireSummery => GetResultSummeryViewModelAsFireSummery(fireSummery),
                SLSRelativeStressSummery sLSRelativeStressSummery => GetResultSummeryViewModelAsSLSRelativeStressSummery(sLSRelativeStressSummery),
                SLSCrackWidthSummery sLSCrackWidthSummery => GetResultSummeryViewModelAsSLSCrackWidthSummery(sLSCrackWidthSummery),
                _ => throw new System.ArgumentException("Unknown IResultSummery"),
            };
        }

        private static ResultSummeryViewModel GetResultSummeryViewModelAsULSSummery(ULSSummery resultSummery)
        {
            string valueText = UtilizationConverter.GetDisplayString(resultSummery.Utilization);
            string color = !resultSummery.IsOkay() ? "Red" : "Green";

            return new("ULS", valueText, color);
        }

        private static ResultSummeryViewModel GetResultSummeryViewModelAsALSSummery(ALSSummery resultSummery)
        {
            string valueText = UtilizationConverter.GetDisplayString(resultSummery.Utilization);
            string color = !resultSummery.IsOkay() ? "Red" : "Green";

            return new("ALS", valueText, color);
        }

        private static ResultSummeryViewModel GetResultSummeryViewModelAsFireSummery(FireSummery resultSummery)
        {
            string valueText = UtilizationConverter.GetDisplayString(resultSummery.Utilization);
            string color = !resultSummery.IsOkay() ? "Red" : "Green";

            return new("Fire", valueText, color);
        }

        private static ResultSummeryViewModel GetResultSummeryViewModelAsSLSDeflectionSummery(SLSDeflectionSummery resultSummery)
        {
            // The converter's number follows an L/ prefix; for example, a value shown as 300
            // becomes L/300. The false is passed as the converter's second argument.
            string valueText = "L/" + RelativeDeflectionConverter.GetDisplayString(resultSummery.RelativeDeflection, false);
            // With no limit there is nothing to pass or fail, so the colour is Black; with a
            // limit, IsOkay picks Green or Red.
            string color = resultSummery.RelativeDeflectionLimit == null ? "Black" : resultSummery.IsOkay() ? "Green" : "Red";

            return new("SLS", valueText, color);
        }
        private static ResultSummeryViewModel GetResultSummeryViewModelAsSLSRelativeStressSummery(SLSRelativeStressSummery resultSummery)
        {
            // N2 gives two decimals with the current culture's separators, so 0.8 becomes
            // 0.80f_{yk}; the brace notation is kept verbatim in the text.
            string valueText = resultSummery.RelativeStress.ToString("N2") + "f_{yk}";
            string color = resultSummery.IsOkay() ? "Green" : "Red";

            return new("SLS σ_{s}", valueText, color);
        }
        private static ResultSummeryViewModel GetResultSummeryViewModelAsSLSCrackWidthSummery(SLSCrackWidthSummery resultSummery)
        {
            // A null from the converter becomes an empty string, so Value is never null.
            string valueText = GeometryConverter.GetDisplayString(resultSummery.CrackWidth) ?? "";
            string color = resultSummery.IsOkay() ? "Green" : "Red";

            return new("SLS W_{k}", valueText, color);
        }

        /// <summary>
        /// Private, so instances are only created by the static factory methods above.
        /// </summary>
        private ResultSummeryViewModel(string title, string value, string color)
        {
            Title = title;
            Value = value;
            Color = color;
        }
        public string Title { get; }
        public string Value { get; }
        public string Color { get; }
    }
}
