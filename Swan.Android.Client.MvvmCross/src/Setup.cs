/*
 * Bootstraps the MvvmCross Android app. Setup supplies the App, a debug trace that also feeds
 * crash reports, and extra value-converter assemblies. InitializeFirstChance forces invariant
 * number formatting, hooks unhandled-exception events and registers platform singletons.
 * InitializeLastChance then loads localized text and registers a connectivity broadcast receiver.
 * Both exception handlers drain the shared ErrorReportingTrace and publish an
 * UnhandledExceptionMessage through the messenger, and SplashScreen is the launcher activity shown
 * while setup runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Platform;
using Cirrious.MvvmCross.Droid.Platform;
using Cirrious.MvvmCross.Droid.Views;
using Cirrious.MvvmCross.Localization;
using Cirrious.MvvmCross.Plugins.JsonLocalisation;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.ViewModels;
using Swan.Android.Client.MvvmCross.BroadcastReceivers;
using Swan.Android.Client.MvvmCross.Providers;
using Swan.Android.Client.MvvmCross.Services;
using Swan.Api.Client.Instrumentation;
using Swan.Public.Api.Trading.Client.v001.UI;
using Swan.Public.Api.Trading.Client.v001.UI.Messaging;
using Swan.Public.Api.Trading.Client.v001.UI.Providers;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.ValueConverters;

namespace Swan.Android.Client.MvvmCross
{
    public class Setup : MvxAndroidSetup
    {
        // Private Member Variables //

        private readonly IErrorReportingTrace _errorReportingTrace = new ErrorReportingTrace();

        // Construction //

        public Setup(Context applicationContext) : base(applicationContext)
        {
        }

        // Protected and Internal Methods //

        protected override IMvxApplication CreateApp()
        {
            return new App();
        }

        /// <summary>
        /// The debug trace is the same object the exception handlers read, so whatever it records
        /// is attached to the next crash message.
        /// </summary>
        protected override IMvxTrace CreateDebugTrace()
        {
            return _errorReportingTrace;
        }

        protected override List<Assembly> ValueConverterAssemblies
        {
            get
            {
                // Extends the base list instead of replacing it, so the default converters stay
                // discoverable alongside the language converter and the shared UI converters.
                var assemblies = base.ValueConverterAssemblies;
                assemblies.Add(typeof (MvxLanguageConverter).Assembly);
                assemblies.Add(typeof(TradeButtonTextValueConverter).Assembly);
                return assemblies;
            }
        }

        protected override void InitializeFirstChance()
        {
            base.InitializeFirstChance();

            // use invariant culture for correct operation
            var culture = (CultureInfo)CultureInfo.CurrentCulture.Clone();
            // Only NumberFormat is swapped, so dates, text and UI language keep the device
            // culture. Numbers always parse and print with a "." decimal separator, for example
            // "1.5" rather than "1,5".
            culture.NumberFormat = CultureInfo.InvariantCulture.NumberFormat;
            // This applies to the current thread only; other threads keep their own culture.
            Thread.CurrentThread.CurrentCulture = culture;
            var uiCulture = (CultureInfo)CultureInfo.CurrentUICulture.Clone();
            uiCulture.NumberFormat = CultureInfo.InvariantCulture.NumberFormat;
            Thread.CurrentThread.CurrentUICulture = uiCulture;

            // trap the unhandled exceptions and route them by messenger
            AndroidEnvironment.UnhandledExceptionRaiser += AndroidEnvironmentOnUnhandledExceptionRaiser;
            // The Android runtime hook and the AppDomain hook catch different paths, so both route
            // through the same messenger publication.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;

            // Registered eagerly because it needs ApplicationContext; the next two singletons are
            // constructed on first resolve.
            Mvx.RegisterSingleton<IClientInformationProvider>(new ClientInformationProvider(ApplicationContext));

            // register singleton logging instance
            Mvx.LazyConstructAndRegisterSingleton<ILogging, Logging>();

            // register singleton credentials service instance
            Mvx.LazyConstructAndRegisterSingleton<ICredentialsService, AndroidCredentialsService>();

            // register singleton navigation service instance
            var navigationService = new NavigationService();
            // One instance sits under both interfaces, so resolving either returns the same
            // object.
            Mvx.RegisterSingleton<Swan.Public.Api.Trading.Client.v001.UI.Services.INavigationService>(navigationService);
            Mvx.RegisterSingleton<Services.INavigationService>(navigationService);
        }

        protected override void InitializeLastChance()
        {
            base.InitializeLastChance();

            var textProviderBuilder = Mvx.Resolve<IMvxTextProviderBuilder>();
            textProviderBuilder.LoadResources("LCG");

            var networkStateService = Mvx.Resolve<INetworkStateService>();
            var networkStatusBroadcastReceiver = new NetworkStatusBroadcastReceiver();
            // The receiver is registered on the application context rather than an activity, so it
            // hears connectivity broadcasts for the whole app process.
            ApplicationContext.RegisterReceiver(networkStatusBroadcastReceiver, new IntentFilter("android.net.conn.CONNECTIVITY_CHANGE"));
        }

        // Private Properties //

        private IMvxMessenger MvxMessenger
        {
            // Resolved on each access, so the handlers publish through whatever messenger is
            // registered when the crash happens.
            get { return Mvx.Resolve<IMvxMessenger>(); }
        }

        // Private Methods //

        private void AndroidEnvironmentOnUnhandledExceptionRaiser(object sender, RaiseThrowableEventArgs raiseThrowableEventArgs)
        {
            var exception = raiseThrowableEventArgs.Exception;
            // GetAndClearTrace empties the buffer, so each report carries only the trace gathered
            // since the previous report.
            var trace = _errorReportingTrace.GetAndClearTrace();
            var unhandledExceptionMessage = new UnhandledExceptionMessage(this, null, exception, trace);
            MvxMessenger.Publish(unhandledExceptionMessage);
            // Setting Handled keeps the Android runtime from treating the throwable as fatal once
            // the message is published.
            raiseThrowableEventArgs.Handled = true;
        }

        private void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs unhandledExceptionEventArgs)
        {
            // ExceptionObject need not be an Exception; in that case the "as" cast yields null and
            // the message carries a null exception.
            var exception = unhandledExceptionEventArgs.ExceptionObject as Exception;
            var trace = _errorReportingTrace.GetAndClearTrace();
            var unhandledExceptionMessage = new UnhandledExceptionMessage(this, null, exception, trace);
            MvxMessenger.Publish(unhandledExceptionMessage);
        }
    }

    /// <summary>
    /// NoHistory drops the splash from the back stack once it navigates onward, so Back never
    /// returns to it.
    /// </summary>
    [Activity(
        Label="Contoso Mobile Trading", 
        MainLauncher=true,
        Icon="@drawable/Icon", 
        Theme="@style/Theme.Splash",
        NoHistory = true,            //Tells the OS to finish this activity when the user moves away.
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class SplashScreen : MvxSplashScreenActivity
    {
        public SplashScreen() : base(Resource.Layout.SplashScreen)
        {
        }

        /// <summary>
        /// Leaving this empty skips the base request entirely, so any window styling for the splash
        /// comes from Theme.Splash.
        /// </summary>
        protected override void RequestWindowFeatures()
        {
            // We have to prevent this hiding of the Action Bar for the Splash screen.
        }
    }
}
