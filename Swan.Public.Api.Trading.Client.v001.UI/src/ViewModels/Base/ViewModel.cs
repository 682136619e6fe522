/*
 * Abstract base over MvxViewModel, from which TextServiceViewModel derives. It adds no members.
 */
#region

using Cirrious.MvvmCross.ViewModels;

#endregion

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base
{
    public abstract class ViewModel : MvxViewModel
    {
        protected ViewModel() {}
    }
}
