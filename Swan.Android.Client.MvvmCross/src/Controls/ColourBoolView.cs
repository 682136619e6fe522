using Android.Content;
using Android.Runtime;
using Android.Util;
using System;

namespace Swan.Android.Client.MvvmCross.Controls
{
    /// <summary>
    /// Text colour follows Value: true takes the first colour resource and false the second.
    /// </summary>
    public class ColourBoolView : ErrorReportingTextView
    {
        bool boolValue;

        protected ColourBoolView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public ColourBoolView(Context context)
            : base(context)
        {
        }

        public ColourBoolView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public ColourBoolView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
        }

        public bool Value
        {
            get
            {
                return boolValue;
            }
            set
            {
                // Stored before colouring, so the getter returns the new value even when setting
                // the colour fails and is only reported.
                boolValue = value;
                try
                {
                    this.SetTextColor(boolValue ? Resources.GetColor(2130968577) : Resources.GetColor(2130968578));
                }
                catch (Exception e)
                {
                    this.ReportException(e);
                }
            }
        }
    }
}
