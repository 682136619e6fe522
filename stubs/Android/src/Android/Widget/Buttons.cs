// Stand-in for Mono.Android: Android.Widget buttons and bars (Button, CompoundButton, CheckBox,
// RadioButton, ToggleButton, ImageView, ImageButton, ProgressBar, SeekBar).
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class Button : TextView
    {
        protected Button(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public Button(Context context)
            : base(context)
        {
        }

        public Button(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public Button(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
        }
    }

    /// <summary>
    /// A two-state button: a tap toggles Checked, then the click handlers run.
    /// </summary>
    public abstract class CompoundButton : Button
    {
        private bool isChecked;

        protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        protected CompoundButton(Context context)
            : base(context)
        {
        }

        protected CompoundButton(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        protected CompoundButton(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
        }

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                {
                    return;
                }

                isChecked = value;
                OnCheckedStateChanged();
                var handler = CheckedChange;
                if (handler != null)
                {
                    handler(this, new CheckedChangeEventArgs(value));
                }
            }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public virtual void Toggle()
        {
            Checked = !Checked;
        }

        public override bool PerformClick()
        {
            AndroidEnvironment.RunCallback(Toggle);
            return base.PerformClick();
        }

        internal virtual void OnCheckedStateChanged()
        {
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; private set; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context)
            : base(context)
        {
        }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context)
            : base(context)
        {
        }

        /// <summary>
        /// A tap checks a radio button; it is unchecked only by checking another.
        /// </summary>
        public override void Toggle()
        {
            Checked = true;
        }
    }

    /// <summary>
    /// Shows TextOn while checked and TextOff while not, from the next change of state on.
    /// </summary>
    public class ToggleButton : CompoundButton
    {
        protected ToggleButton(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public ToggleButton(Context context)
            : base(context)
        {
        }

        public ToggleButton(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public ToggleButton(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
        }

        public string TextOn { get; set; }

        public string TextOff { get; set; }

        internal override void OnCheckedStateChanged()
        {
            var stateText = Checked ? TextOn : TextOff;
            if (stateText != null)
            {
                Text = stateText;
            }
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context)
            : base(context)
        {
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context)
            : base(context)
        {
        }
    }

    public class ProgressBar : View
    {
        private int progress;

        public ProgressBar(Context context)
            : base(context)
        {
        }

        public virtual int Progress
        {
            get { return progress; }
            // This stub stores any value. Android keeps progress between 0 and Max, which is 100
            // by default.
            set { progress = value; }
        }
    }

    public abstract class AbsSeekBar : ProgressBar
    {
        protected AbsSeekBar(Context context)
            : base(context)
        {
        }
    }

    public class SeekBar : AbsSeekBar
    {
        public SeekBar(Context context)
            : base(context)
        {
        }

        /// <summary>
        /// A change of progress raises ProgressChanged.
        /// </summary>
        public override int Progress
        {
            get { return base.Progress; }
            set
            {
                if (base.Progress == value)
                {
                    return;
                }

                base.Progress = value;
                var handler = ProgressChanged;
                if (handler != null)
                {
                    handler(this, new ProgressChangedEventArgs(this, value, false));
                }
            }
        }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        public class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser)
            {
                SeekBar = seekBar;
                Progress = progress;
                FromUser = fromUser;
            }

            public SeekBar SeekBar { get; private set; }

            public int Progress { get; private set; }

            public bool FromUser { get; private set; }
        }
    }
}
