/*
 * Builds the FluentValidation rules that an order booking request must pass before it is sent.
 * Each rule reads one property of the view model and, on failure, reports a localized message
 * fetched once from the language binder when the validator is built. Several checks depend on the
 * market data held by the view model. The stop, limit and level-spread checks also use the
 * minimum-distance calculator with the spread factor given to the constructor. The last check
 * hands the whole view model to a level-validation helper.
 */
using System;
using Cirrious.MvvmCross.Localization;
using FluentValidation;
using FluentValidation.Validators;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking;

namespace Swan.Public.Api.Trading.Client.v001.UI.Validation
{
    /// <summary>
    /// Build one instance per spread factor, because the factor is captured by the rule lambdas and
    /// cannot be changed afterwards.
    /// </summary>
    public class OrderBookingRequestViewModelValidator : AbstractValidator<OrderBookingRequestViewModel>
    {
        /// <summary>
        /// Rules run in declaration order and every failing rule adds its own message;
        /// minSpreadFactor feeds every minimum-distance and spread check below.
        /// </summary>
        public OrderBookingRequestViewModelValidator(IMvxLanguageBinder errorMessageProvider, decimal minSpreadFactor)
        {
            // A direction must be chosen, and the stop-distance rules below only run once it is.
            RuleFor(vm => vm.MarketBuySellViewModel.Direction)
                .NotEqual(TradeDirection.None)
                .WithMessage(errorMessageProvider.GetText("SelectDirection"));

            RuleFor(vm => vm.MarketViewModel.CanPlaceOrder)
                .Equal(true)
                .WithMessage(errorMessageProvider.GetText("CannotPlaceOrder"));

            // This rule catches a missing quantity; the next rule reports zero with its own
            // message.
            RuleFor(vm => vm.Quantity)
                .NotEmpty()
                .WithMessage(errorMessageProvider.GetText("QuantityMissing"));

            RuleFor(vm => vm.Quantity)
                .NotEqual(0m)
                .WithMessage(errorMessageProvider.GetText("QuantityNotZero"));

            // Stake limits are rounded to the market's decimal places, so a MinStake of 0.555 with
            // 2 places becomes 0.56, and a quantity of 0.55 fails. A zero quantity skips this
            // rule, so it only gets the message from the rule above.
            RuleFor(vm => vm.Quantity)
                .GreaterThanOrEqualTo(vm => Math.Round(vm.MarketViewModel.MinStake, vm.MarketViewModel.DecimalPlaces))
                .When(vm => vm.Quantity != 0)
                .WithMessage(errorMessageProvider.GetText("QuantityLessThan"));

            // Only positive quantities are checked against the rounded maximum stake.
            RuleFor(vm => vm.Quantity)
                .LessThanOrEqualTo(vm => Math.Round(vm.MarketViewModel.MaxStake, vm.MarketViewModel.DecimalPlaces))
                .When(vm => vm.Quantity > 0)
                .WithMessage(errorMessageProvider.GetText("QuantityMoreThan"));

            RuleFor(vm => vm.Level)
                .NotEmpty()
                .WithMessage(errorMessageProvider.GetText("LevelMissing"));

            // Ordinary stops are measured against the minimum distance for the opposite trade
            // direction. No order level is passed here.
            RuleFor(vm => vm.ContingentStopDistance)
                .GreaterThanOrEqualTo(
                    vm => OrderMinimumDistanceCalculator.CalculateMinStopDistance(
                        vm.MarketViewModel,
                        vm.ContingentIsGuaranteedStop,
                        minSpreadFactor,
                        OrderMinimumDistanceCalculator.Opposite(vm.MarketBuySellViewModel.Direction),
                        null))
                .When(vm => vm.MarketBuySellViewModel.Direction != TradeDirection.None)
                .When(vm => !vm.ContingentIsGuaranteedStop)
                .WithMessage(errorMessageProvider.GetText("StopDistanceTooSmall"));

            // Guaranteed stops get their own minimum, computed from the order level as well as the
            // market, and they report a separate message.
            RuleFor(vm => vm.ContingentStopDistance)
                .GreaterThanOrEqualTo(
                    vm => OrderMinimumDistanceCalculator.CalculateMinStopDistance(
                        vm.MarketViewModel,
                        vm.ContingentIsGuaranteedStop,
                        minSpreadFactor,
                        OrderMinimumDistanceCalculator.Opposite(vm.MarketBuySellViewModel.Direction),
                        vm.Level))
                .When(vm => vm.MarketBuySellViewModel.Direction != TradeDirection.None)
                .When(vm => vm.ContingentIsGuaranteedStop)
                .WithMessage(errorMessageProvider.GetText("GuaranteedStopDistanceTooSmall"));

            // A guaranteed stop must have a distance; an ordinary stop may be left empty.
            RuleFor(vm => vm.ContingentStopDistance)
                .NotEmpty()
                .When(vm => vm.ContingentIsGuaranteedStop)
                .WithMessage(errorMessageProvider.GetText("StopDistanceMissing"));

            // The limit distance has no direction or guarantee condition and is always compared
            // with the general minimum order distance.
            RuleFor(vm => vm.ContingentLimitDistance)
                .GreaterThanOrEqualTo(
                    vm => OrderMinimumDistanceCalculator.GetMinimumOrderDistance(vm.MarketViewModel, minSpreadFactor))
                .WithMessage(errorMessageProvider.GetText("LimitDistanceTooSmall"));

            // DateTime.Today is read once, when this constructor runs, so the cutoff is midnight
            // of that date. An expiry later that same day passes.
            RuleFor(vm => vm.ExpiryDateTime)
                .GreaterThan(DateTime.Today)
                .When(vm => vm.ExpiryDateTime.HasValue)
                .WithMessage(errorMessageProvider.GetText("ExpiryMustBeInFuture"));

            // Markets that disallow guaranteed orders reject a request with the guaranteed-stop
            // flag set.
            RuleFor(vm => vm.ContingentIsGuaranteedStop)
                .Equal(false)
                .When(vm => !vm.MarketViewModel.AllowGuaranteedOrders)
                .WithMessage(errorMessageProvider.GetText("GuaranteedOrdersNotAllowed"));

            // One helper instance serves every validation run of this validator.
            var validationHelper = new OrderLevelValidationHelper();
            // The helper is called again for each boundary placeholder, so the message shows the
            // same low and high levels that caused the failure, as long as the market data doesn't
            // change between calls.
            RuleFor(vm => vm.Level)
                .Must((vm, level) => validationHelper
                    .GetValidationResultForStandaloneOrder(minSpreadFactor, vm)
                    .IsValid)
                .When(vm => vm.Level.HasValue)
                .WithMessage(vm => string.Format(errorMessageProvider.GetText("LevelCannotBeBetweenSpread"), 
                validationHelper.GetValidationResultForStandaloneOrder(minSpreadFactor, vm).LowBoundary,
                validationHelper.GetValidationResultForStandaloneOrder(minSpreadFactor, vm).HighBoundary));
        }


    }
}
