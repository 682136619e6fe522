/*
 * Declares the FluentValidation rules an EditLinkedOrderViewModel must pass. It needs a chosen
 * direction and a market that accepts linked orders. The quantity must be present, non-zero and
 * within the market's stake range. The level must be present and on the allowed side of price. For
 * trailing orders, the trailing step must be present and within the stop distance. The order must
 * not be guaranteed where the market forbids it. Most messages are looked up from the language
 * binder once, when the validator is built.
 */
using Swan.Public.Api.Trading.Client.v001.UI.BusinessLogic;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking;
using Cirrious.MvvmCross.Localization;
using FluentValidation;

namespace Swan.Public.Api.Trading.Client.v001.UI.Validation
{
    public class EditLinkedOrderViewModelValidator : AbstractValidator<EditLinkedOrderViewModel>
    {
        public EditLinkedOrderViewModelValidator(IMvxLanguageBinder errorMessageProvider, decimal minNonGtdOrderDistanceSpreadFactor)
        {
            // TradeDirection.None means no side has been picked.
            RuleFor(vm => vm.MarketBuySellViewModel.Direction).NotEqual(TradeDirection.None).WithMessage(errorMessageProvider.GetText("SelectDirection"));

            RuleFor(vm => vm.MarketViewModel.CanPlaceLinkedOrder).Equal(true).WithMessage(errorMessageProvider.GetText("CannotPlaceOrder"));

            // if quantity is empty , we dont validate quantity is more than zero , or less than or more than the max
            RuleFor(vm => vm.EditableOrder.Quantity).NotEmpty().WithMessage(errorMessageProvider.GetText("QuantityMissing"));
            RuleFor(vm => vm.EditableOrder.Quantity).NotEqual(0).WithMessage(errorMessageProvider.GetText("QuantityNotZero"));
            // Min and max stake apply only to positive quantities. With MinStake 1 and MaxStake
            // 100, a quantity of 0.5 fails QuantityLessThan and 150 fails QuantityMoreThan.
            RuleFor(vm => vm.EditableOrder.Quantity).GreaterThanOrEqualTo(vm => vm.MarketViewModel.MinStake).When(vm => vm.EditableOrder.Quantity > 0).WithMessage(errorMessageProvider.GetText("QuantityLessThan"));
            RuleFor(vm => vm.EditableOrder.Quantity).LessThanOrEqualTo(vm => vm.MarketViewModel.MaxStake).When(vm => vm.EditableOrder.Quantity > 0).WithMessage(errorMessageProvider.GetText("QuantityMoreThan"));

            RuleFor(vm => vm.EditableOrder.Level).NotEmpty().WithMessage(errorMessageProvider.GetText("LevelMissing"));

            // One helper serves both the rule and its message. The message calls
            // GetValidationResultForLinkedOrder twice more, at validation time, to get the
            // localized operator name and the active boundary that follow the order type in the
            // format.
            var validationHelper = new OrderLevelValidationHelper();
            RuleFor(vm => vm.EditableOrder.Level)
                .Must((vm, level) => validationHelper.GetValidationResultForLinkedOrder(minNonGtdOrderDistanceSpreadFactor, vm).IsValid).WithMessage(vm => string.Format(errorMessageProvider.GetText("LevelIsOnWrongSideOfPriceForType"), 
                vm.EditableOrder.OrderType,
                errorMessageProvider.GetText(validationHelper.GetValidationResultForLinkedOrder(minNonGtdOrderDistanceSpreadFactor, vm).Operator.ToString()), 
                validationHelper.GetValidationResultForLinkedOrder(minNonGtdOrderDistanceSpreadFactor, vm).ActiveBoundary));

            // if trailing step is empty , we dont validate it can only be smaller than or equal to the stop distance
            RuleFor(vm => vm.EditableOrder.TrailingStep).NotEmpty().WithMessage(errorMessageProvider.GetText("TrailingStepEmpty")).When(vm => vm.IsTrailing);
            // The upper bound is the stop distance that OrderDistanceLogic derives from the edited
            // level, the market and the direction. OverridePropertyName reports a failure under
            // TrailingStep instead of the nested property path.
            RuleFor(vm => vm.EditableOrder.TrailingStep).LessThanOrEqualTo(vm => OrderDistanceLogic.GetStopDistanceForOrder(vm.EditableOrder.Level, vm.MarketViewModel, vm.MarketBuySellViewModel.Direction)).When(vm => vm.IsTrailing)
                .WithMessage(errorMessageProvider.GetText("TrailingStepMustBeSmallerThanOrEqualToStop")).OverridePropertyName("TrailingStep");

            // Guaranteed orders are rejected only on markets whose AllowGuaranteedOrders is false.
            RuleFor(vm => vm.EditableOrder.IsGuaranteed).Equal(false).When(vm => !vm.MarketViewModel.AllowGuaranteedOrders)
                .WithMessage(errorMessageProvider.GetText("GuaranteedOrdersNotAllowed"));
        }
    }
}
