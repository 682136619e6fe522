// Stand-in for MvvmCross 3 (Cirrious.MvvmCross.ViewModels application and app start): own code written from the callers in 005 and 001.
using System;
using System.Collections.Generic;
using Cirrious.CrossCore;
using Cirrious.CrossCore.IoC;

namespace Cirrious.MvvmCross.ViewModels
{
    /// <summary>The app core the platform's setup creates and initialises once the plugins are loaded.</summary>
    public interface IMvxApplication
    {
        void Initialize();
    }

    /// <summary>Shows the first screen; the platform resolves it from the container and calls Start.</summary>
    public interface IMvxAppStart
    {
        void Start();
    }

    public class MvxAppStart<TViewModel> : MvxNavigatingObject, IMvxAppStart where TViewModel : IMvxViewModel
    {
        public void Start()
        {
            ShowViewModel<TViewModel>();
        }
    }

    public class MvxApplication : IMvxApplication
    {
        public virtual void Initialize()
        {
        }

        /// <summary>The creatable classes of the app's own assembly.</summary>
        protected IEnumerable<Type> CreatableTypes()
        {
            return GetType().Assembly.CreatableTypes();
        }

        protected void RegisterAppStart<TViewModel>() where TViewModel : IMvxViewModel
        {
            Mvx.RegisterSingleton<IMvxAppStart>(new MvxAppStart<TViewModel>());
        }
    }
}
