// Stand-in for MvvmCross.Droid (Cirrious.MvvmCross.Droid.Platform.MvxAndroidSetup): own code written from the callers in 001.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Platform;
using Cirrious.CrossCore.Plugins;
using Cirrious.MvvmCross.Droid.Views;
using Cirrious.MvvmCross.ViewModels;

namespace Cirrious.MvvmCross.Droid.Platform
{
    /// <summary>
    /// The app's Setup derives from it; MvxSplashScreenActivity makes one and calls Initialize.
    /// The app's views and plugin bootstraps are looked for in the assembly of the Setup class.
    /// </summary>
    public abstract class MvxAndroidSetup
    {
        protected MvxAndroidSetup(Context applicationContext)
        {
            ApplicationContext = applicationContext;
        }

        protected Context ApplicationContext { get; private set; }

        protected abstract IMvxApplication CreateApp();

        /// <summary>Null: framework trace output goes nowhere.</summary>
        protected virtual IMvxTrace CreateDebugTrace()
        {
            return null;
        }

        /// <summary>
        /// Assemblies whose value converters a binding could name. Nothing binds by converter name
        /// here (layouts are not read), so no registry is filled from them.
        /// </summary>
        protected virtual List<Assembly> ValueConverterAssemblies
        {
            get { return new List<Assembly> { GetType().Assembly }; }
        }

        protected virtual void InitializeFirstChance()
        {
        }

        protected virtual void InitializeLastChance()
        {
        }

        /// <summary>
        /// Starts from an empty container: the trace, the application context, the presenter (as
        /// view dispatcher and main-thread dispatcher) and the view-model loader are registered,
        /// then InitializeFirstChance, the plugins (every bootstrap action of the app assembly),
        /// the app (created, registered, initialised) and InitializeLastChance.
        /// </summary>
        public virtual void Initialize()
        {
            Mvx.Reset();

            var trace = CreateDebugTrace();
            if (trace != null)
            {
                Mvx.RegisterSingleton<IMvxTrace>(trace);
            }

            Mvx.RegisterSingleton<Context>(ApplicationContext);
            var presenter = new MvxAndroidViewPresenter(ApplicationContext, GetType().Assembly);
            Mvx.RegisterSingleton<IMvxViewDispatcher>(presenter);
            Mvx.RegisterSingleton<IMvxMainThreadDispatcher>(presenter);
            Mvx.RegisterSingleton<IMvxViewModelLoader>(new MvxViewModelLoader());

            InitializeFirstChance();

            var bootstrapTypes = GetType().Assembly.GetTypes()
                .Where(t => typeof(IMvxBootstrapAction).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters);
            foreach (var bootstrapType in bootstrapTypes)
            {
                ((IMvxBootstrapAction)Activator.CreateInstance(bootstrapType)).Run();
            }

            var app = CreateApp();
            Mvx.RegisterSingleton<IMvxApplication>(app);
            app.Initialize();

            InitializeLastChance();
        }
    }
}
