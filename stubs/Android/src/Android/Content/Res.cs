// Stand-in for Mono.Android: Android.Content.Res.Resources.
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Android.Content.Res
{
    /// <summary>
    /// The app's resources. No compiled resource values come with the stand-in, so a resource is
    /// given by its id: a colour resource is the colour whose value is the id (views showing
    /// different colour resources show different colours), and a drawable resource is a
    /// TransitionDrawable holding the id (the app's drawables that are used in code are its
    /// price-flash transitions).
    /// </summary>
    public class Resources : Java.Lang.Object
    {
        internal Resources()
        {
        }

        public Color GetColor(int id)
        {
            return new Color(id);
        }

        public Drawable GetDrawable(int id)
        {
            return new TransitionDrawable(id);
        }
    }
}
