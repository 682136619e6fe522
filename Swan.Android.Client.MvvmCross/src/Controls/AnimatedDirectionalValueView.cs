using Android.Content;
using Android.Runtime;
using Android.Util;
using System;

using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;

namespace Swan.Android.Client.MvvmCross.Controls
{
    /// <summary>
    /// Flashes its background in the last received direction whenever Value is set.
    /// </summary>
    public class AnimatedDirectionalValueView : ErrorReportingTextView
    {
        private const int PriceFlashDurationMillis = 1000;
        PriceDirection direction;
        string stringValue;

        protected AnimatedDirectionalValueView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public AnimatedDirectionalValueView(Context context)
            : base(context)
        {
        }

        public AnimatedDirectionalValueView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public AnimatedDirectionalValueView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
        }

        public string Direction
        {
            set
            {
                try
                {
                    // An unparsable or null name leaves the direction at the enum's default
                    // instead of throwing.
                    Enum.TryParse(value, out direction);
                }
                catch (Exception e)
                {
                    this.ReportException(e);
                }
            }
        }

        public string Value
        {
            get
            {
                return stringValue;
            }
            set
            {
                // Set Direction before Value, because the flash reads the direction stored at this
                // point.
                stringValue = value;
                try
                {
                    this.Text = stringValue;
                    AnimateFlash();
                }
                catch (Exception e)
                {
                    this.ReportException(e);
                }
            }
        }

        private void AnimateFlash()
        {
            if (direction == PriceDirection.None)
                return;

            if (direction == PriceDirection.Up)
            {
                this.SetBackgroundResource(2130837537);
            }
            if (direction == PriceDirection.Down)
            {
                this.SetBackgroundResource(2130837536);
            }

            // The background resource must be a TransitionDrawable, or this cast throws and the
            // setter reports it.
            var transition = (global::Android.Graphics.Drawables.TransitionDrawable)Background;
            transition.CrossFadeEnabled = true;
            // Cross-fades from the first layer to the second over one second.
            transition.StartTransition(PriceFlashDurationMillis);
        }
    }
}
