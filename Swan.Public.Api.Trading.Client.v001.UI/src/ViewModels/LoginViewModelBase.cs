/*
 * Shared login view model for one session type. It tracks username, password and a save-details
 * flag, storing or clearing the saved credentials for that session type as they change. It
 * validates input and runs the login as an async task. The constructor routes by client state: a
 * logged-out client gets a validator and placeholder text, while a logged-in or account-selected
 * client navigates onward. Stored credentials are then loaded in every state. Login failures
 * become login error messages with localized text and an optional link. On stop, credentials are
 * cleared unless saving is on.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Input;
using Cirrious.MvvmCross.Localization;
using Cirrious.MvvmCross.ViewModels;
using Newtonsoft.Json;
using Swan.Api.Client.Exceptions;
using Swan.Api.Model;
using Swan.Public.Api.Trading.Client.v001.UI.Extensions;
using Swan.Public.Api.Trading.Client.v001.UI.Messaging;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.Session;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;
using Swan.Public.Api.Trading.Client.v001.UI.Validation;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels
{
    public abstract class LoginViewModelBase : ValidatedAsyncClientViewModel
    {
        private readonly ICredentialsService credentialsService;
        private readonly SessionType _sessionType;
        public abstract bool DemoAvailable { get; }
        public abstract ICommand DemoLoginCommand { get; }

        [IgnoreDataMember]
        [JsonIgnore]
        public override IMvxLanguageBinder TextSource
        {
            //override with the LoginViewModel TextSource as that should be the only LoginViewModel TextSource
            get { return TextService.GetTextSourceForType(typeof(LoginViewModel), ViewModelService.ClientService.ProductType); }
        }

        [JsonIgnore]
        [IgnoreDataMember]
        public override ReconnectionViewModel ReconnectionViewModel
        {
            // Login screens supply no reconnection view model.
            get { return null; }
        }

        private string username;
        public string Username
        {
            get { return username; }
            set
            {
                if (value == username) return;
                username = value;
                RaisePropertyChanged(() => Username);
                // While SaveDetails is on, each edit is written through to the credentials service
                // at once.
                if (SaveDetails) SaveCredentials();
            }
        }

        private string password;
        public string Password
        {
            get { return password; }
            set
            {
                if (value == password) return;
                password = value;
                RaisePropertyChanged(() => Password);
                if (SaveDetails) SaveCredentials();
            }
        }

        private bool saveDetails;
        public bool SaveDetails
        {
            get { return saveDetails; }
            set
            {
                if (value == saveDetails) return;
                saveDetails = value;
                RaisePropertyChanged(() => SaveDetails);
                // Turning saving on stores the current pair immediately. Turning it off deletes
                // what is stored for this session type.
                if (saveDetails)
                {
                    SaveCredentials();

                }
                else
                {
                    ClearCredentials();
                }
            }
        }

        protected LoginViewModelBase(IViewModelService viewModelService, ICredentialsService credentialsService, SessionType sessionType)
            : base(viewModelService)
        {
            this.credentialsService = credentialsService;
            this._sessionType = sessionType;

            // Set here and again in DoStart, so the client service uses this screen's session type
            // after construction and after each restart.
            ViewModelService.ClientService.SessionType = _sessionType;

            if (ViewModelService.ClientService.State == ClientServiceState.LoggedOut)
            {
                Validator = new LoginViewModelValidator(TextSource);
                MessengerService.Messenger.Publish(new ClearAllHistoryMessage(this));
                // These placeholders are replaced by LoadCredentials below whenever credentials
                // are stored.
                Username = SharedTextSource.GetText("Username");
                Password = SharedTextSource.GetText("Password");
            }
            else if (ViewModelService.ClientService.State == ClientServiceState.LoggedIn)
            {
                ShowViewModel<AccountSelectViewModel>();
            }
            else if (ViewModelService.ClientService.State == ClientServiceState.AccountSelected)
            {
                ShowViewModel<MainMenuViewModel>();
            }

            // Runs for every client state, not only the logged-out one.
            LoadCredentials();
        }

        public ICommand LoginCommand
        {
            get { return new MvxCommand(Login); }
        }

        private void SaveCredentials()
        {
            credentialsService.SaveCredentials(Username, Password, _sessionType);
        }

        private void ClearCredentials()
        {
            credentialsService.ClearCredentials(_sessionType);
        }

        public void LoadCredentials()
        {
            var credentials = credentialsService.LoadCredentials(_sessionType);
            // Null means nothing is stored, and the fields keep their current values.
            if (credentials == null) return;
            // SaveDetails is set last. When it was off, the setters below do not save per field,
            // and turning it on then writes the loaded pair back once.
            Username = credentials.Username;
            Password = credentials.Password;
            SaveDetails = true;
        }

        private void Login()
        {
            // On failure, all validation errors go out as one validation message and no login is
            // attempted.
            Validate();

            if (!IsValid)
            {
                MessengerService.Messenger.Publish(new ValidationMessage(this, ValidationErrorMessages.ToErrorMessage()));
                return;
            }

            RequestShowProgressDialogue(TextSource.GetText("ProgressMessage"));
            // DoLogin runs in the background, and its errors go to OnError, which hides the
            // progress dialogue again.
            RunAsyncTask(DoLogin, null, OnError, "ProgressMessage");
        }

        private object DoLogin()
        {
            ViewModelService.ClientService.Login(Username, Password);
            //navigation handled in base view model as the service has logged us in and will raise an event about client state changing
            return null;
        }

        private void ClearTransientDetails()
        {
            //called from view model stop, keep the credentials cached if required
            if (SaveDetails) return;
            Username = null;
            Password = null;
        }

        private void OnError(AggregateException exception)
        {
            RequestHideProgressDialogue();

            // Flatten unwraps nested aggregates so each inner exception is checked. Exceptions for
            // which the handler returns false are rethrown by Handle in a new AggregateException.
            exception.Flatten().Handle(ex =>
            {
                var authenticationException = ex as AuthenticationException;
                if (authenticationException != null)
                {
                    string message;
                    string linkTitle = null;
                    string link = null;

                    if (authenticationException.ApiErrors == null || authenticationException.ApiErrors.Count == 0)
                    {
                        message = TextSource.GetText("LoginError");
                    }
                    else
                    {
                        // Each line uses the localized text for key "ApiErrorCode" plus the code,
                        // falling back to the server message. For example, code 4 looks up
                        // ApiErrorCode4. The lines are joined with newlines.
                        message = string.Join("\n", authenticationException.ApiErrors.Select(apiErrorDto => GetErrorMessage(apiErrorDto, "ApiErrorCode") ?? apiErrorDto.Message));
                        // The link title comes only from the first error's code and is null when
                        // that code has no localized title.
                        linkTitle = GetErrorMessage(authenticationException.ApiErrors.FirstOrDefault(), "ApiErrorCodeTitle");
                        // An error with code 4 also deletes the stored credentials for this
                        // session type.
                        if (authenticationException.ApiErrors.Any(x => x.Code == 4))
                        {
                            ClearCredentials();
                        }
                        link = GetLink(authenticationException.ApiErrors);
                    }

                    MessengerService.Messenger.Publish(new LoginErrorMessage(this, message, link, linkTitle));
                    return true;
                }

                var authorizationException = ex as AuthorizationException;
                if (authorizationException != null)
                {
                    MessengerService.Messenger.Publish(new LoginErrorMessage(this, TextSource.GetText("LoginError"), null, null));
                    return true;
                }

                // Other exceptions are left to the shared async service, whose return value
                // decides whether Handle rethrows them.
                return ViewModelService.AsyncService.HandleCommonExceptions(ex);
            });
        }

        private string GetLink(System.Collections.Generic.IEnumerable<ApiErrorDto> apiErrors)
        {
            string url = null;
            if (apiErrors != null)
            {
                // Picks the first error whose link exists and renders as non-empty text. The
                // result is null when there is none.
                var apiErrorDto = apiErrors.FirstOrDefault(x => x.Link != null && !string.IsNullOrEmpty(x.Link.Link.ToString()));
                if (apiErrorDto != null)
                {
                    url = apiErrorDto.Link.Link.ToString();
                }
            }
            return url;
        }

        /// <summary>
        /// Get an error message from the ApiErrorDto. Uses the lookup for a localised error message using the key appended with the code, otherwise returns null
        /// and client must revert to default error message in english as supplied in api error dto object.
        /// </summary>
        private string GetErrorMessage(ApiErrorDto apiErrorDto, string key)
        {
            var errorMessageKey = key + apiErrorDto.Code;
            var errorMessage = TextSource.GetText(errorMessageKey);

            //text source was not found for this key, return null, client will fallback to message in apiErrorDto object
            if (errorMessage.EndsWith(errorMessageKey))
            {
                return null;
            }
            return errorMessage;
        }

        public override void DoStop()
        {
            base.DoStop();
            // The base stop runs first. After that, username and password are cleared unless
            // saving is on.
            ClearTransientDetails();
        }

        public override void DoStart()
        {
            base.DoStart();
            // Restores this screen's session type on each start, in case another screen set a
            // different one in between.
            ViewModelService.ClientService.SessionType = _sessionType;
        }
    }
}
