/*
 * Formats a decimal with an explicit sign: 5 gives "+5", -5 gives "-5" and zero gives "+0".
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Extensions
{
    public static class ToStringExtensions
    {
        public static string ToSignedValue(this decimal value)
        {
            return string.Format("{0}{1}", value < 0 ? "" : "+", value);
        }
    }
}
