/*
 * Holds the outcome of one order-level check. It carries the verdict, the comparison used, both
 * rounded boundaries and whichever boundary the level was tested against. It is set only through
 * the constructor.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Validation
{
    public class OrderValidationResult
    {
        public OrderValidationResult(bool isValid, OrderDirectionOperator @operator, decimal highBoundary, decimal lowBoundary, decimal activeBoundary)
        {
            IsValid = isValid;
            Operator = @operator;
            HighBoundary = highBoundary;
            LowBoundary = lowBoundary;
            ActiveBoundary = activeBoundary;
        }

        public bool IsValid { get; private set; }

        /// <summary>
        /// GreaterThan means the level was compared with HighBoundary; otherwise it was compared
        /// with LowBoundary.
        /// </summary>
        public OrderDirectionOperator Operator { get; private set; }

        public decimal HighBoundary { get; private set; }

        public decimal LowBoundary { get; private set; }

        public decimal ActiveBoundary { get; private set; }
    }
}
