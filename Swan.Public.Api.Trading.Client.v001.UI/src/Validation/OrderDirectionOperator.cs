/*
 * Comparison direction for order validation, numbered from 1, so zero matches no member.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Validation
{
    public enum OrderDirectionOperator
    {
        GreaterThan = 1,
        LessThan = 2
    }
}
