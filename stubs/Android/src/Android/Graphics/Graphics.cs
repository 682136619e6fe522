// Stand-in for Mono.Android: Android.Graphics.Color and Android.Graphics.Drawables.
namespace Android.Graphics
{
    public struct Color
    {
        private readonly int argb;

        public Color(int argb)
        {
            this.argb = argb;
        }

        public int ToArgb()
        {
            return argb;
        }
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
    }

    public class LayerDrawable : Drawable
    {
    }

    /// <summary>
    /// Cross-fades from its first layer to its second.
    /// </summary>
    public class TransitionDrawable : LayerDrawable
    {
        internal TransitionDrawable(int resourceId)
        {
            ResourceId = resourceId;
        }

        /// <summary>
        /// The drawable resource this was made from.
        /// </summary>
        public int ResourceId { get; private set; }

        public bool CrossFadeEnabled { get; set; }

        /// <summary>
        /// Length of the last transition started; 0 while none has been started.
        /// </summary>
        public int TransitionDurationMillis { get; private set; }

        public void StartTransition(int durationMillis)
        {
            TransitionDurationMillis = durationMillis;
        }
    }
}
