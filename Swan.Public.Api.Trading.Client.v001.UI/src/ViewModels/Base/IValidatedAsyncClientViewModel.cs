/*
 * Contract for a view model that runs its own validation and reports the result as a flag, as
 * failures and as their messages, kept in observable collections so bindings can follow changes.
 */
using System.Collections.ObjectModel;
using FluentValidation.Results;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base
{
    public interface IValidatedAsyncClientViewModel
    {
        bool IsValid { get; }
        ObservableCollection<ValidationFailure> ValidationErrors { get; }
        ObservableCollection<string> ValidationErrorMessages { get; }
        void Validate();
    }
}
