/*
 * Validates an order being edited before it is sent, checking direction, tradability, quantity
 * against the market's stake limits, the level, the distances of the attached stop and limit, the
 * expiry date and whether guaranteed stops are allowed. All rules are registered once in the
 * constructor and read the view model's MarketBuySellViewModel, MarketViewModel and EditableOrder.
 * Minimum distances come from OrderMinimumDistanceCalculator, and the level-side check comes from
 * OrderLevelValidationHelper.
 */
using System;
using Cirrious.MvvmCross.Localization;
using FluentValidation;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking;

namespace Swan.Public.Api.Trading.Client.v001.UI.Validation
{
    public class EditOrderViewModelValidator : AbstractValidator<EditOrderViewModel>
    {
        /// <summary>
        /// Most messages are looked up through GetText here, once per validator. Only the last rule
        /// builds its text per failure, because that text depends on the order. minSpreadFactor is
        /// captured by the distance and level rules.
        /// </summary>
        public EditOrderViewModelValidator(IMvxLanguageBinder errorMessageProvider, decimal minSpreadFactor)
        {
            // The closures of the final rule share this one helper instance.
            var validationHelper = new OrderLevelValidationHelper();
            RuleFor(vm => vm.MarketBuySellViewModel.Direction)
                .NotEqual(TradeDirection.None)
                .WithMessage(errorMessageProvider.GetText("SelectDirection"));

            RuleFor(vm => vm.MarketViewModel.CanPlaceOrder)
                .Equal(true)
                .WithMessage(errorMessageProvider.GetText("CannotPlaceOrder"));

            RuleFor(vm => vm.EditableOrder.Quantity)
                .NotEmpty()
                .WithMessage(errorMessageProvider.GetText("QuantityMissing"));

            RuleFor(vm => vm.EditableOrder.Quantity)
                .NotEqual(0)
                .WithMessage(errorMessageProvider.GetText("QuantityNotZero"));

            // Stake bounds apply only to positive quantities, so negative values skip them. With
            // MinStake 1 and MaxStake 100, a quantity of 0.5 fails this rule, and 150 fails the
            // next one.
            RuleFor(vm => vm.EditableOrder.Quantity)
                .GreaterThanOrEqualTo(vm => vm.MarketViewModel.MinStake)
                .When(vm => vm.EditableOrder.Quantity > 0)
                .WithMessage(errorMessageProvider.GetText("QuantityLessThan"));

            RuleFor(vm => vm.EditableOrder.Quantity)
                .LessThanOrEqualTo(vm => vm.MarketViewModel.MaxStake)
                .When(vm => vm.EditableOrder.Quantity > 0)
                .WithMessage(errorMessageProvider.GetText("QuantityMoreThan"));

            RuleFor(vm => vm.EditableOrder.Level)
                .NotEmpty()
                .WithMessage(errorMessageProvider.GetText("LevelMissing"));

            // The minimum stop distance is computed for the direction opposite to the order. The
            // non-guaranteed case passes null where the guaranteed rule below passes the order's
            // Level.
            RuleFor(vm => vm.EditableOrder.ContingentStopDistance)
                .GreaterThanOrEqualTo(
                    vm => OrderMinimumDistanceCalculator.CalculateMinStopDistance(
                        vm.MarketViewModel, vm.EditableOrder.ContingentIsGuaranteedStop,
                        minSpreadFactor, OrderMinimumDistanceCalculator.Opposite(vm.MarketBuySellViewModel.Direction), null))
                .When(vm => !vm.EditableOrder.ContingentIsGuaranteedStop)
                .WithMessage(errorMessageProvider.GetText("StopDistanceTooSmall"));

            RuleFor(vm => vm.EditableOrder.ContingentStopDistance)
                .GreaterThanOrEqualTo(
                    vm => OrderMinimumDistanceCalculator.CalculateMinStopDistance(
                        vm.MarketViewModel, vm.EditableOrder.ContingentIsGuaranteedStop, minSpreadFactor,
                        OrderMinimumDistanceCalculator.Opposite(vm.MarketBuySellViewModel.Direction), vm.EditableOrder.Level))
                .When(vm => vm.EditableOrder.ContingentIsGuaranteedStop)
                .WithMessage(errorMessageProvider.GetText("GuaranteedStopDistanceTooSmall"));

            // A missing stop distance is reported only when the stop is guaranteed.
            RuleFor(vm => vm.EditableOrder.ContingentStopDistance)
                .NotEmpty()
                .When(vm => vm.EditableOrder.ContingentIsGuaranteedStop)
                .WithMessage(errorMessageProvider.GetText("StopDistanceMissing"));

            // This rule has no When, so it runs for every order.
            RuleFor(vm => vm.EditableOrder.ContingentLimitDistance)
                .GreaterThanOrEqualTo(vm => OrderMinimumDistanceCalculator.GetMinimumOrderDistance(vm.MarketViewModel, minSpreadFactor))
                .WithMessage(errorMessageProvider.GetText("LimitDistanceTooSmall"));

            // DateTime.Today is read when the validator is built and is midnight of that day. Any
            // expiry later than that midnight passes, for example 15:00 on the same day.
            RuleFor(vm => vm.ExpiryDateTime)
                .GreaterThan(DateTime.Today)
                .When(vm => vm.ExpiryDateTime.HasValue)
                .WithMessage(errorMessageProvider.GetText("ExpiryMustBeInFuture"));

            // When the market disallows guaranteed orders, the guaranteed flag must be false.
            RuleFor(vm => vm.EditableOrder.ContingentIsGuaranteedStop)
                .Equal(false)
                .When(vm => !vm.MarketViewModel.AllowGuaranteedOrders)
                .WithMessage(errorMessageProvider.GetText("GuaranteedOrdersNotAllowed"));

            // The helper's result is computed again for the check and for each message argument.
            // The message combines the localized order type, the localized operator name and the
            // active boundary.
            RuleFor(vm => vm.EditableOrder.Level)
                .Must((vm, level) => validationHelper.GetValidationResultForStandaloneOrder(minSpreadFactor, vm).IsValid)
                .WithMessage(vm => string.Format(
                    errorMessageProvider.GetText("LevelIsOnWrongSideOfPriceForType"),
                    errorMessageProvider.GetText(vm.EditableOrder.OrderType.ToString()),
                    errorMessageProvider.GetText(validationHelper.GetValidationResultForStandaloneOrder(minSpreadFactor, vm).Operator.ToString()),
                    validationHelper.GetValidationResultForStandaloneOrder(minSpreadFactor, vm).ActiveBoundary));
        }
    }
}
