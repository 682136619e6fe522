/*
 * Builds the text describing a trailing step. A null step gives the shared "No" text and ignores
 * distance. Otherwise TrailingFormat gets distance as {0} and the step as {1}.
 */
using Swan.Public.Api.Trading.Client.v001.UI.Services;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    public static class TrailingStepDescriptionUtility
    {
        public static string GetTrailingFormattedString(decimal? trailingStep, decimal distance, ITextService textService)
        {
            return trailingStep.HasValue
                       ? string.Format(textService.SharedTextSource.GetText("TrailingFormat"), distance, trailingStep.Value)
                       : textService.SharedTextSource.GetText("No");
        }
    }
}
