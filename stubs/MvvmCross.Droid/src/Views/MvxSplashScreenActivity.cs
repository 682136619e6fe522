// Stand-in for MvvmCross.Droid (Cirrious.MvvmCross.Droid.Views.MvxSplashScreenActivity): own code written from the callers in 001.
using System;
using System.Linq;
using Android.Content;
using Android.OS;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Droid.Platform;
using Cirrious.MvvmCross.ViewModels;

namespace Cirrious.MvvmCross.Droid.Views
{
    /// <summary>
    /// The launcher: shows its layout, makes the app's Setup (the MvxAndroidSetup class of its own
    /// assembly, given the application context) and runs it; once resumed it starts the app, whose
    /// start shows the first view model.
    /// </summary>
    public abstract class MvxSplashScreenActivity : MvxActivity
    {
        readonly int _resourceId;
        bool _appStarted;

        protected MvxSplashScreenActivity(int resourceId)
        {
            _resourceId = resourceId;
        }

        /// <summary>Called before the layout is shown. The stand-in device has no title bar to hide.</summary>
        protected virtual void RequestWindowFeatures()
        {
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            RequestWindowFeatures();
            base.OnCreate(savedInstanceState);
            SetContentView(_resourceId);

            var setupType = GetType().Assembly.GetTypes()
                .FirstOrDefault(t => typeof(MvxAndroidSetup).IsAssignableFrom(t) && !t.IsAbstract);
            if (setupType == null)
            {
                throw new InvalidOperationException("No MvxAndroidSetup class in " + GetType().Assembly.GetName().Name);
            }

            var setup = (MvxAndroidSetup)setupType.GetConstructor(new[] { typeof(Context) }).Invoke(new object[] { ApplicationContext });
            setup.Initialize();
        }

        protected override void OnResume()
        {
            base.OnResume();

            if (!_appStarted)
            {
                _appStarted = true;
                Mvx.Resolve<IMvxAppStart>().Start();
            }
        }
    }
}
