// Stand-in for MvvmCross.Droid (Cirrious.MvvmCross.Droid.Views.MvxActivity): own code written from the callers in 001.
using Android.App;
using Android.OS;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.ViewModels;

namespace Cirrious.MvvmCross.Droid.Views
{
    /// <summary>
    /// An activity with a view model, which is also the data context of its bindings. One the
    /// presenter starts loads its view model in OnCreate (before the subclass goes on); its
    /// bindings end in OnDestroy.
    /// </summary>
    public abstract class MvxActivity : Activity, IMvxBindingContextOwner
    {
        protected MvxActivity()
        {
            BindingContext = new MvxBindingContext();
        }

        /// <summary>The request the presenter started this activity for.</summary>
        internal MvxViewModelRequest Request { get; set; }

        public IMvxBindingContext BindingContext { get; set; }

        public IMvxViewModel ViewModel
        {
            get { return BindingContext.DataContext as IMvxViewModel; }
            set { BindingContext.DataContext = value; }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (ViewModel == null && Request != null)
            {
                ViewModel = Mvx.Resolve<IMvxViewModelLoader>().LoadViewModel(Request, null);
            }
        }

        protected override void OnDestroy()
        {
            BindingContext.ClearAllBindings();
            base.OnDestroy();
        }
    }
}
