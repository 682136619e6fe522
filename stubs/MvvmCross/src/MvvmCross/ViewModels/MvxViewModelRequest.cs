// Stand-in for MvvmCross 3 (navigation request and presentation hints): own code written from the callers in 005.
using System;

namespace Cirrious.MvvmCross.ViewModels
{
    /// <summary>Which view model to show and the parameters for its Init methods.</summary>
    public class MvxViewModelRequest
    {
        public MvxViewModelRequest(Type viewModelType, IMvxBundle parameterBundle)
        {
            ViewModelType = viewModelType;
            ParameterBundle = parameterBundle ?? new MvxBundle();
        }

        public Type ViewModelType { get; private set; }

        public IMvxBundle ParameterBundle { get; private set; }
    }

    public abstract class MvxPresentationHint
    {
    }

    /// <summary>Asks the presenter to close the screen showing this view model.</summary>
    public class MvxClosePresentationHint : MvxPresentationHint
    {
        public MvxClosePresentationHint(IMvxViewModel viewModelToClose)
        {
            ViewModelToClose = viewModelToClose;
        }

        public IMvxViewModel ViewModelToClose { get; private set; }
    }
}
