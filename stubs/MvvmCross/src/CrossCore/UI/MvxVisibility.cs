// Stand-in for MvvmCross 3 (Cirrious.CrossCore.UI.MvxVisibility): own code written from the callers in 005.
namespace Cirrious.CrossCore.UI
{
    public enum MvxVisibility
    {
        Visible,
        Collapsed
    }
}
