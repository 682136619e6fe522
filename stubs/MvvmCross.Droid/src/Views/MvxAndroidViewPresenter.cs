// Stand-in for MvvmCross.Droid (the Android view presenter and main-thread dispatcher): own code written from the callers in 001 and 005.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;
using Cirrious.CrossCore.Platform;
using Cirrious.MvvmCross.ViewModels;

namespace Cirrious.MvvmCross.Droid.Views
{
    /// <summary>
    /// Shows a view model as the activity of the app assembly named after it (XxxViewModel →
    /// XxxView), started on the device's activity stack (Android.App.ActivityStack), which runs
    /// its lifecycle; the activity loads the view model in OnCreate. Closing a view model finishes
    /// its activity. All of it runs on the main thread: the main looper's queue, which the host
    /// pumps (Looper.MainLooper.RunPending).
    /// </summary>
    public class MvxAndroidViewPresenter : IMvxViewDispatcher
    {
        readonly Context _applicationContext;
        readonly Dictionary<string, Type> _viewTypes = new Dictionary<string, Type>();

        public MvxAndroidViewPresenter(Context applicationContext, Assembly viewAssembly)
        {
            _applicationContext = applicationContext;
            foreach (var type in viewAssembly.GetTypes().Where(t => typeof(MvxActivity).IsAssignableFrom(t) && !t.IsAbstract))
            {
                _viewTypes[type.Name] = type;
            }
        }

        /// <summary>
        /// Runs the action at once on the main thread (or when no main thread is set), else queues
        /// it on the main looper.
        /// </summary>
        public bool RequestMainThreadAction(Action action)
        {
            var looper = Looper.MainLooper;
            if (looper.Thread == null || looper.IsCurrentThread)
            {
                action();
            }
            else
            {
                new Handler(looper).Post(action);
            }
            return true;
        }

        public bool ShowViewModel(MvxViewModelRequest request)
        {
            return RequestMainThreadAction(() => Show(request));
        }

        void Show(MvxViewModelRequest request)
        {
            var viewModelName = request.ViewModelType.Name;
            var viewName = viewModelName.EndsWith("ViewModel", StringComparison.Ordinal)
                ? viewModelName.Substring(0, viewModelName.Length - "Model".Length)
                : viewModelName + "View";

            Type viewType;
            if (!_viewTypes.TryGetValue(viewName, out viewType))
            {
                Console.WriteLine("[presenter] no view " + viewName + " for " + viewModelName);
                return;
            }

            var activity = (MvxActivity)Activator.CreateInstance(viewType);
            activity.Request = request;
            activity.Intent = new Intent(_applicationContext, viewType);
            ActivityStack.Start(activity);
        }

        /// <summary>A close hint finishes the activity in front of those showing that view model.</summary>
        public bool ChangePresentation(MvxPresentationHint hint)
        {
            var closeHint = hint as MvxClosePresentationHint;
            if (closeHint == null)
            {
                return false;
            }

            return RequestMainThreadAction(() =>
            {
                var activity = ActivityStack.Activities.OfType<MvxActivity>()
                    .LastOrDefault(a => !a.IsFinishing && ReferenceEquals(a.ViewModel, closeHint.ViewModelToClose));
                if (activity == null)
                {
                    MvxTrace.Trace(MvxTraceLevel.Warning, "No activity shows " + closeHint.ViewModelToClose.GetType().Name + " to close");
                    return;
                }
                activity.Finish();
            });
        }
    }
}
