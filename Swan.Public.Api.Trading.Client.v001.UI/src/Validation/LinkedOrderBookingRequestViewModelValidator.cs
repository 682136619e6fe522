/*
 * Validates a linked-order booking request with FluentValidation rules that are all declared in
 * the constructor. The rules check that the market allows the order and that the quantity lies
 * within the market's rounded stake limits. They check the level against boundaries from
 * OrderLevelValidationHelper and the trailing step against the stop distance. They also check the
 * quantity against the trade's quantity and against existing linked orders of the same order type.
 * Error texts come from the language binder when the validator is built, except the level message,
 * which is formatted for each view model.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Validation
{
    using System;
    using System.Linq;

    using Swan.Public.Api.Trading.Client.v001.UI.BusinessLogic;
    using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;
    using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking;
    using Swan.Public.Api.Trading.Model.v001.Booking;

    using Cirrious.MvvmCross.Localization;

    using FluentValidation;

    public class LinkedOrderBookingRequestViewModelValidator : AbstractValidator<LinkedOrderBookingRequestViewModel>
    {
        /// <summary>
        /// Used only by the level rule; a failing level is evaluated three times, once in Must and
        /// twice while building the message.
        /// </summary>
        private readonly OrderLevelValidationHelper _validationHelper;

        /// <summary>
        /// Must be set before validating any request that reaches the total-quantity rule, because
        /// GetTotalExistingQuantity reads its Collection.
        /// </summary>
        public Services.Model.ILinkedOrdersCollection LinkedOrders { get; set; }

        /// <summary>
        /// minSpreadFactor is captured by the level rule and passed to the helper on every check.
        /// </summary>
        public LinkedOrderBookingRequestViewModelValidator(IMvxLanguageBinder errorMessageProvider, decimal minSpreadFactor)
        {
            _validationHelper = new OrderLevelValidationHelper();

            RuleFor(vm => vm.MarketViewModel.CanPlaceLinkedOrder)
                .Equal(true)
                .WithMessage(errorMessageProvider.GetText("CannotPlaceOrder"));

            // Quantity validation

            RuleFor(vm => vm.Quantity)
                .NotEmpty()
                .WithMessage(errorMessageProvider.GetText("QuantityMissing"));

            RuleFor(vm => vm.Quantity)
                .NotEqual(0)
                .WithMessage(errorMessageProvider.GetText("QuantityNotZero"));

            // The minimum is rounded to the market's decimal places first; for example, MinStake
            // 0.125 with 2 places rounds (to even) to 0.12. The rule is skipped for zero so only
            // the zero message appears.
            RuleFor(vm => vm.Quantity)
                .GreaterThanOrEqualTo(vm => Math.Round(vm.MarketViewModel.MinStake, vm.MarketViewModel.DecimalPlaces))
                .When(vm => vm.Quantity != 0)
                .WithMessage(errorMessageProvider.GetText("QuantityLessThan"));

            // The comparison is strict, so a quantity equal to the rounded MaxStake fails, and
            // only positive quantities are checked.
            RuleFor(vm => vm.Quantity)
                .LessThan(vm => Math.Round(vm.MarketViewModel.MaxStake, vm.MarketViewModel.DecimalPlaces))
                .When(vm => vm.Quantity > 0)
                .WithMessage(errorMessageProvider.GetText("QuantityMoreThan"));

            // Level validation

            RuleFor(vm => vm.Level)
                .NotEmpty()
                .WithMessage(errorMessageProvider.GetText("LevelMissing"));

            // The helper is run again inside the message to fill the format's first two
            // placeholders with the low and high boundaries.
            RuleFor(vm => vm.Level)
                .Must((vm, level) => _validationHelper.GetValidationResultForLinkedOrder(minSpreadFactor, vm).IsValid)
                .When(vm => vm.Level.HasValue)
                .WithMessage(vm => string.Format(
                    errorMessageProvider.GetText("LevelInvalid"),
                    _validationHelper.GetValidationResultForLinkedOrder(minSpreadFactor, vm).LowBoundary,
                    _validationHelper.GetValidationResultForLinkedOrder(minSpreadFactor, vm).HighBoundary));

            // Trailing step validation
            RuleFor(vm => vm.TrailingStep)
                .NotEmpty()
                .WithMessage(errorMessageProvider.GetText("TrailingStepEmpty"))
                .LessThanOrEqualTo(vm => OrderDistanceLogic.GetStopDistanceForOrder((decimal)vm.Level, vm.MarketViewModel, vm.MarketBuySellViewModel.Direction))
                .WithMessage(errorMessageProvider.GetText("TrailingStepMustBeSmallerThanOrEqualToStop"))
                .When(vm => vm.Level != null && vm.TrailingStep != null);

            // Business validation
            RuleFor(vm => vm.Quantity).Must(MultipleClosingOrdersNotAllowed)
                .When(vm => !vm.OrderSettingsViewModel.AllowMultipleClosingOrders && vm.Quantity != null)
                .WithMessage(errorMessageProvider.GetText("MultipleClosingOrdersNotAllowed"));

            // The allowed quantity is the absolute trade quantity minus existing linked orders of
            // the same type. For example, a trade of -10 with existing orders of 3 and 4 leaves 3,
            // so 3 passes and 4 fails.
            RuleFor(vm => vm.Quantity).Must(NotExceedTotal)
                .When(vm => vm.MarketBuySellViewModel.Direction != TradeDirection.None && vm.Quantity != null && vm.Level != null)
                .WithMessage(errorMessageProvider.GetText("TradeQuantityExceeded"));

            // A guaranteed stop is rejected only when the market does not allow guaranteed orders.
            RuleFor(vm => vm.IsGuaranteedStop).Equal(false)
                .When(vm =>  !vm.MarketViewModel.AllowGuaranteedOrders)
                .WithMessage(errorMessageProvider.GetText("GuaranteedOrdersNotAllowed"));
        }

        /// <summary>
        /// The quantity must match the trade size exactly, ignoring sign; a trade of -5 requires 5.
        /// The rule's When clause keeps null away from this check.
        /// </summary>
        private static bool MultipleClosingOrdersNotAllowed(LinkedOrderBookingRequestViewModel viewModel, decimal? quantity)
        {
            if (quantity == null)
            {
                throw new ArgumentException("Quantity must have a value");
            }

            var tradeQuantity = Math.Abs(viewModel.TradeViewModel.Quantity);
            return quantity.Value == tradeQuantity;
        }

        private bool NotExceedTotal(LinkedOrderBookingRequestViewModel viewModel, decimal? quantity)
        {
            if (quantity == null)
            {
                throw new ArgumentException("Quantity must have a value");
            }

            var tradeQuantity = Math.Abs(viewModel.TradeViewModel.Quantity);
            var totalSelectedQuantity = GetTotalExistingQuantity(viewModel);
            return quantity.Value <= (tradeQuantity - totalSelectedQuantity);
        }

        private decimal GetTotalExistingQuantity(LinkedOrderBookingRequestViewModel viewModel)
        {
            if (viewModel.Level == null)
            {
                throw new ArgumentException("Level must have a value");
            }

            // The order type depends on direction, level and market, so only orders on the same
            // side of the book are counted.
            var orderType = OrderTypeLogic.GetOrderTypeForLevelAndDirection(viewModel.MarketBuySellViewModel.Direction, (decimal)viewModel.Level, viewModel.MarketViewModel);
            var existingOrderQuantity = GetTotalExistingQuantity(orderType);
            return existingOrderQuantity;
        }

        private decimal GetTotalExistingQuantity(OrderType orderType)
        {
            // Absolute values keep negative quantities from reducing the total. An empty
            // collection gives 0, which leaves the full trade quantity available.
            var total = LinkedOrders.Collection.Where(lo => lo.Value.OrderType == orderType).Sum(lo => Math.Abs(lo.Value.Quantity));

            return total;
        }
    }
}
