/*
 * Checks the view model against an optional FluentValidation validator and publishes the outcome
 * as a flag plus two observable lists: the failures and their messages. Results are refreshed only
 * when Validate is called and stay as they are until the next call.
 */
using System.Collections.ObjectModel;
using FluentValidation;
using FluentValidation.Results;
using Swan.Public.Api.Trading.Client.v001.UI.Services;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base
{
    public abstract class ValidatedAsyncClientViewModel : AsyncClientServiceViewModel, IValidatedAsyncClientViewModel
    {
        /// <summary>
        /// Derived classes assign this; while it is null, Validate reports valid without running
        /// any rules.
        /// </summary>
        protected IValidator Validator;

        protected ValidatedAsyncClientViewModel(IViewModelService viewModelService) : base(viewModelService)
        {
            // Validate clears and refills these same instances rather than replacing them, so
            // anything observing the collections keeps receiving change notifications.
            ValidationErrors = new ObservableCollection<ValidationFailure>();
            ValidationErrorMessages = new ObservableCollection<string>();
        }

        /// <summary>
        /// Starts as false, the bool default, until Validate first runs.
        /// </summary>
        public bool IsValid { get; protected set; }
        public ObservableCollection<ValidationFailure> ValidationErrors { get; protected set; }
        public ObservableCollection<string> ValidationErrorMessages { get; protected set; }

        public virtual void Validate()
        {
            if (Validator == null)
            {
                IsValid = true; // If there is no validator, all viewmodels are valid
                return;
            }

            ValidationErrors.Clear();
            ValidationErrorMessages.Clear();

            // The validator is the non-generic IValidator, so this instance is wrapped in a
            // ValidationContext<object> for the rules to inspect.
            ValidationResult result = Validator.Validate(new ValidationContext<object>(this));

            IsValid = result.IsValid;

            // Each failure is added to both lists in the same order, so ValidationErrorMessages[i]
            // is the message of ValidationErrors[i].
            foreach (var validationFailure in result.Errors)
            {
                ValidationErrors.Add(validationFailure);
                ValidationErrorMessages.Add(validationFailure.ErrorMessage);
            }
        }
    }
}
