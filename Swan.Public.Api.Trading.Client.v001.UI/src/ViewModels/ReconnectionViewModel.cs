/*
 * Mirrors the session manager's management state and reconnecting flag as bindable properties for
 * an inline reconnection view. OnStart copies the current values and subscribes to StateChanged,
 * and OnStop unsubscribes, so the properties follow the session only between those two calls. The
 * displayed, hidden and dispose hooks do nothing.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels
{
    using System;
    using System.Linq.Expressions;
    using Base;
    using Cirrious.CrossCore;
    using Services;
    using Session;

    /// <summary>
    /// Common view model for the reconnection inline view
    /// </summary>
    public class ReconnectionViewModel : TextServiceViewModel, ILifeCycleViewModel, IDisposable
    {
        private readonly ISessionManager sessionManager;

        public ReconnectionViewModel(ITextService textService)
            : base(textService)
        {
            // Resolved from the MvvmCross container in the constructor, so an ISessionManager must
            // already be registered when this view model is built.
            this.sessionManager = Mvx.Resolve<ISessionManager>();
        }

        private bool _isSessionReconnecting;
        private SessionManagementState state;

        public SessionManagementState State
        {
            get
            {
                return state;
            }
            private set
            {
                // Unchanged values return early, so bound views get no redundant notifications;
                // IsSessionReconnecting below works the same way.
                if(state == value)
                {
                    return;
                }
                state = value;
                RaisePropertyChanged(() => State);
            }
        }

        public bool IsSessionReconnecting
        {
            get
            {
                return _isSessionReconnecting;
            }
            private set
            {
                if(_isSessionReconnecting == value)
                {
                    return;
                }
                _isSessionReconnecting = value;
                RaisePropertyChanged(() => IsSessionReconnecting);
            }
        }

        private void SessionManagerOnStateChanged(object sender, SessionManagementStateChangedEventArgs sessionManagementStateChangedEventArgs)
        {
            // The state comes from the event arguments, while the reconnecting flag is read back
            // from the manager at the moment the event is handled.
            State = sessionManagementStateChangedEventArgs.CurrentState;
            IsSessionReconnecting = this.sessionManager.IsSessionReconnecting;
        }

        public void OnStart()
        {
            if (this.sessionManager == null)
            {
                // In some error circumstances the session may not exist.
                return;
            }
            // The current values are copied before subscribing, so the view shows the right state
            // even if no change event follows.
            IsSessionReconnecting = this.sessionManager.IsSessionReconnecting;
            State = this.sessionManager.State;
            // Each OnStart must be matched by an OnStop; calling OnStart twice adds the handler
            // twice, so every change would then be handled twice.
            this.sessionManager.StateChanged += SessionManagerOnStateChanged;
        }

        public void OnDisplayed()
        {
        }

        public void OnHidden()
        {
        }

        public void OnStop()
        {
            if (this.sessionManager == null)
            {
                // In some error circumstances the session may not exist.
                return;
            }
            // Removing the handler stops the session manager from referencing this view model;
            // Dispose does not unsubscribe, so OnStop is the only place this happens.
            this.sessionManager.StateChanged -= SessionManagerOnStateChanged;
        }

        public void Dispose()
        {
        }
    }
}
