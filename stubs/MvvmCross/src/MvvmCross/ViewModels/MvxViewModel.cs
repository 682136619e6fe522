// Stand-in for MvvmCross 3 (Cirrious.MvvmCross.ViewModels navigation and view-model bases): own code written from the callers in 005.
using System;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Platform;

namespace Cirrious.MvvmCross.ViewModels
{
    public interface IMvxViewModel
    {
        void Start();
    }

    /// <summary>Navigation through the view dispatcher the platform registers; usable from services too.</summary>
    public abstract class MvxNavigatingObject : MvxNotifyPropertyChanged
    {
        /// <summary>The anonymous object's properties become the parameters of the view model's Init methods.</summary>
        protected bool ShowViewModel<TViewModel>(object parameterValuesObject = null) where TViewModel : IMvxViewModel
        {
            return ShowViewModel(typeof(TViewModel), MvxBundle.FromObject(parameterValuesObject));
        }

        protected bool ShowViewModel(Type viewModelType, IMvxBundle parameterBundle = null)
        {
            IMvxViewDispatcher dispatcher;
            if (!Mvx.TryResolve(out dispatcher))
            {
                MvxTrace.Trace(MvxTraceLevel.Warning, "No view dispatcher to show " + viewModelType.Name);
                return false;
            }
            return dispatcher.ShowViewModel(new MvxViewModelRequest(viewModelType, parameterBundle));
        }
    }

    public abstract class MvxViewModel : MvxNavigatingObject, IMvxViewModel
    {
        /// <summary>Called once the Init methods have run.</summary>
        public virtual void Start()
        {
        }

        protected bool Close(IMvxViewModel viewModel)
        {
            IMvxViewDispatcher dispatcher;
            if (!Mvx.TryResolve(out dispatcher))
            {
                MvxTrace.Trace(MvxTraceLevel.Warning, "No view dispatcher to close " + viewModel.GetType().Name);
                return false;
            }
            return dispatcher.ChangePresentation(new MvxClosePresentationHint(viewModel));
        }
    }
}
