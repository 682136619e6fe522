namespace Swan.Public.Api.Trading.Client.v001.UI.Session
{
    using System;
    using System.Windows.Input;
    using Swan.Public.Api.Trading.Client.v001.UI.Services;

    /// <summary>
    /// Runs the wrapped command only while the session is connected and not reconnecting;
    /// otherwise it publishes the shared NotConnected text instead.
    /// </summary>
    public class SessionCommand : ICommand
    {
        private readonly ISessionManager _sessionManager;
        private readonly IMessengerService _messengerService;
        private readonly ITextService _textService;
        private readonly ICommand _baseCommand;

        public SessionCommand(ISessionManager sessionManager, IMessengerService messengerService, ITextService textService, ICommand baseCommand)
        {
            _sessionManager = sessionManager;
            _messengerService = messengerService;
            _textService = textService;
            _baseCommand = baseCommand;
        }

        public bool CanExecute(object parameter)
        {
            // The session is not checked here. The command stays enabled while disconnected, and
            // Execute reports the error instead.
            return _baseCommand.CanExecute(parameter);
        }

        public void Execute(object parameter)
        {
            // A session that is connected but reconnecting is refused as well.
            if (_sessionManager.IsSessionConnected && !_sessionManager.IsSessionReconnecting)
            {
                _baseCommand.Execute(parameter);
                return;
            }

            _messengerService.PublishErrorMessage(_textService.SharedTextSource.GetText("NotConnected"));
        }

        public event EventHandler CanExecuteChanged
        {
            // Handlers attach to the wrapped command, so only its own changes raise this. Session
            // changes raise nothing.
            add { _baseCommand.CanExecuteChanged += value; }
            remove { _baseCommand.CanExecuteChanged -= value; }
        }
    }
}
