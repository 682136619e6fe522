/*
 * Checks a trade booking request view model before it is booked, using FluentValidation rules
 * built once in the constructor. Each rule reads the request's direction, quantity, stop, limit or
 * trailing settings and compares them with limits taken from its market view model. Minimum stop
 * and limit distances come from OrderMinimumDistanceCalculator, scaled by the spread factor passed
 * to the constructor, and maximum distances come from DistanceCalculator. The two minimum stop
 * rules use the same calculation and differ only in which stop type they cover and in their
 * message.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Validation
{
    using global::Cirrious.MvvmCross.Localization;

    using global::FluentValidation;
    using global::Swan.Public.Api.Trading.Client.v001.UI.ViewModels;
    using global::Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking;

    public class TradeBookingRequestViewModelValidator : AbstractValidator<TradeBookingRequestViewModel>
    {
        /// <summary>
        /// Every GetText call runs here, so each message text is fixed when the validator is built.
        /// </summary>
        public TradeBookingRequestViewModelValidator(IMvxLanguageBinder errorMessageProvider, decimal minNonGtdOrderDistanceSpreadFactor)
        {
            this.RuleFor(vm => vm.MarketBuySellViewModel.Direction)
                .Must((vm, direction) => direction != TradeDirection.None)
                .WithMessage(errorMessageProvider.GetText("SelectDirection"));

            this.RuleFor(vm => vm.MarketViewModel.CanBookTrade)
                .Equal(true)
                .WithMessage(errorMessageProvider.GetText("CannotBookTrade"));

            this.RuleFor(vm => vm.Quantity)
                .NotEmpty()
                .WithMessage(errorMessageProvider.GetText("QuantityMissing"));

            this.RuleFor(vm => vm.Quantity)
                .NotEqual(0M)
                .WithMessage(errorMessageProvider.GetText("QuantityNotZero"));

            // The quantity != 0 guard leaves zero to the rules above instead of adding a
            // stake-range error; a negative quantity is below the minimum stake.
            this.RuleFor(vm => vm.Quantity)
                .GreaterThanOrEqualTo(vm => vm.MarketViewModel.MinStake)
                .When(vm => vm.Quantity != 0)
                .WithMessage(errorMessageProvider.GetText("QuantityLessThan"));

            // The > 0 guard leaves zero to the rules above and negatives to the minimum-stake
            // rule, so a bad quantity never also gets a maximum-stake error.
            this.RuleFor(vm => vm.Quantity)
                .LessThanOrEqualTo(vm => vm.MarketViewModel.MaxStake)
                .When(vm => vm.Quantity > 0)
                .WithMessage(errorMessageProvider.GetText("QuantityMoreThan"));

            // Non-GTD
            this.RuleFor(vm => vm.StopDistance)
                .GreaterThanOrEqualTo(vm => OrderMinimumDistanceCalculator.CalculateMinStopDistance(
                    vm.MarketViewModel, vm.IsGuaranteedStop, minNonGtdOrderDistanceSpreadFactor, OrderMinimumDistanceCalculator.Opposite(vm.MarketBuySellViewModel.Direction), null))
                .When(vm => vm.MarketBuySellViewModel.Direction != TradeDirection.None)
                .When(vm => !vm.IsGuaranteedStop)
                .WithMessage(errorMessageProvider.GetText("StopDistanceTooSmall"));

            // GTD
            this.RuleFor(vm => vm.StopDistance)
                .GreaterThanOrEqualTo(vm => OrderMinimumDistanceCalculator.CalculateMinStopDistance(
                    vm.MarketViewModel, vm.IsGuaranteedStop, minNonGtdOrderDistanceSpreadFactor, OrderMinimumDistanceCalculator.Opposite(vm.MarketBuySellViewModel.Direction), null))
                .When(vm => vm.MarketBuySellViewModel.Direction != TradeDirection.None)
                .When(vm => vm.IsGuaranteedStop)
                .WithMessage(errorMessageProvider.GetText("GuaranteedStopDistanceTooSmall"));

            // Only Buy requests get a maximum stop distance, and the bound is strict, so a stop
            // equal to the maximum fails.
            this.RuleFor(vm => vm.StopDistance)
                .LessThan(vm => DistanceCalculator.GetMaxStopDistance(vm.MarketViewModel))
                .When(vm => vm.MarketBuySellViewModel.Direction == TradeDirection.Buy)
                .WithMessage(errorMessageProvider.GetText("StopDistanceTooBig"));

            // Guaranteed and trailing stops both need a stop distance; each case has its own
            // message.
            this.RuleFor(vm => vm.StopDistance)
                .NotEmpty()
                .When(vm => vm.IsGuaranteedStop)
                .WithMessage(errorMessageProvider.GetText("StopDistanceMissing"));

            this.RuleFor(vm => vm.StopDistance)
                .NotEmpty()
                .When(vm => vm.IsTrailing)
                .WithMessage(errorMessageProvider.GetText("StopDistanceMissingForTrailingStep"));

            this.RuleFor(vm => vm.LimitDistance)
                .GreaterThanOrEqualTo(vm => OrderMinimumDistanceCalculator.GetMinimumOrderDistance(vm.MarketViewModel, minNonGtdOrderDistanceSpreadFactor))
                .WithMessage(errorMessageProvider.GetText("LimitDistanceTooSmall"));

            // Only Sell requests get a maximum limit distance, again with a strict bound.
            this.RuleFor(vm => vm.LimitDistance)
                .LessThan(vm => DistanceCalculator.GetMaxLimitDistance(vm.MarketViewModel))
                .When(vm => vm.MarketBuySellViewModel.Direction == TradeDirection.Sell)
                .WithMessage(errorMessageProvider.GetText("LimitDistanceTooBig"));

            // When guards both validators in this chain, but the message belongs to the comparison
            // only. A missing stop distance counts as 0 here, so a trailing step of 5 with no stop
            // fails 5 <= 0.
            this.RuleFor(vm => vm.TrailingStep)
                .NotEmpty()
                .LessThanOrEqualTo(vm => GetStopDistanceComparisonValue(vm))
                .When(vm => vm.IsTrailing)
                .WithMessage(errorMessageProvider.GetText("TrailingStepMustBeSmallerThanOrEqualToStop"));

            // Applies only once a step is entered: a step of 0 or -1 fails, while 0.5 passes.
            this.RuleFor(vm => vm.TrailingStep)
                .NotEmpty()
                .GreaterThan(0)
                .When(vm => vm.TrailingStep.HasValue)
                .WithMessage(errorMessageProvider.GetText("TrailingStepTooSmall"));

            // A guaranteed stop is rejected on markets whose AllowGuaranteedOrders is false.
            this.RuleFor(vm => vm.IsGuaranteedStop)
                .Equal(false)
                .When(vm => !vm.MarketViewModel.AllowGuaranteedOrders)
                .WithMessage(errorMessageProvider.GetText("GuaranteedOrdersNotAllowed"));
        }

        /// <summary>
        /// Gives the trailing-step comparison a value even when no stop distance is set.
        /// </summary>
        private static decimal GetStopDistanceComparisonValue(TradeBookingRequestViewModel vm)
        {
            return vm.StopDistance ?? 0M;
        }
    }
}
