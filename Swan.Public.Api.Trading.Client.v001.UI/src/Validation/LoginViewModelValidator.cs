/*
 * Rejects a login view model whose Username or Password is empty, using messages looked up from
 * the language binder. The texts are fetched once, in the constructor, so the validator keeps
 * whatever language was active when it was built.
 */
using Cirrious.MvvmCross.Localization;
using FluentValidation;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;

namespace Swan.Public.Api.Trading.Client.v001.UI.Validation
{
    public class LoginViewModelValidator : AbstractValidator<LoginViewModelBase>
    {
        public LoginViewModelValidator(IMvxLanguageBinder errorMessageProvider)
        {
            RuleFor(vm => vm.Username)
                .NotEmpty()
                .WithMessage(errorMessageProvider.GetText("UsernameRequired"));

            RuleFor(vm => vm.Password)
                .NotEmpty()
                .WithMessage(errorMessageProvider.GetText("PasswordRequired"));
        }
    }
}
