/*
 * Sets up the MvvmCross container at startup. Types whose names end in Service, Factory or Manager
 * are registered lazily against their interfaces. Text localisation singletons and the client
 * settings provider are registered next, and the login view model becomes the first screen.
 */
using Cirrious.CrossCore;
using Cirrious.CrossCore.IoC;
using Cirrious.MvvmCross.Localization;
using Cirrious.MvvmCross.Plugins.JsonLocalisation;
using Cirrious.MvvmCross.ViewModels;
using Swan.Public.Api.Trading.Client.v001.UI.Providers;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;

namespace Swan.Public.Api.Trading.Client.v001.UI
{
    public class App : MvxApplication
    {
        public override void Initialize()
        {
            CreatableTypes().EndingWith("Service").AsInterfaces().RegisterAsLazySingleton();
            CreatableTypes().EndingWith("Factory").AsInterfaces().RegisterAsLazySingleton();
            CreatableTypes().EndingWith("Manager").AsInterfaces().RegisterAsLazySingleton();

            InitializeText();

            Mvx.LazyConstructAndRegisterSingleton<IClientSettingsProvider, ClientSettingsProvider>();

            RegisterAppStart<LoginViewModel>();
        }

        private static void InitializeText()
        {
            // The builder and the provider it exposes are registered as two singletons, so either
            // interface reaches the same text source.
            var textProviderBuilder = new TextProviderBuilder();
            Mvx.RegisterSingleton<IMvxTextProviderBuilder>(textProviderBuilder);
            Mvx.RegisterSingleton<IMvxTextProvider>(textProviderBuilder.TextProvider);
        }
    }
}
