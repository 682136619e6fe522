// Stand-in for MvvmCross 3 (view dispatcher): own code written from the callers in 005.
using Cirrious.CrossCore.Platform;

namespace Cirrious.MvvmCross.ViewModels
{
    /// <summary>
    /// Set by the platform (registered in the container): shows and closes screens. Navigation
    /// is asked for from any thread, so the platform moves it to the main thread.
    /// </summary>
    public interface IMvxViewDispatcher : IMvxMainThreadDispatcher
    {
        bool ShowViewModel(MvxViewModelRequest request);

        bool ChangePresentation(MvxPresentationHint hint);
    }
}
