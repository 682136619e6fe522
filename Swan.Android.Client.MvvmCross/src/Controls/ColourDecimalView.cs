using Android.Content;
using Android.Runtime;
using Android.Util;
using System;

namespace Swan.Android.Client.MvvmCross.Controls
{
    /// <summary>
    /// Colours its text by the sign of Value; a colouring failure is reported and the stored value
    /// kept.
    /// </summary>
    public class ColourDecimalView : ErrorReportingTextView
    {
        decimal decimalValue;

        protected ColourDecimalView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public ColourDecimalView(Context context)
            : base(context)
        {
        }

        public ColourDecimalView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public ColourDecimalView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
        }

        public decimal Value
        {
            get
            {
                return decimalValue;
            }
            set
            {
                decimalValue = value;
                try
                {
                    // Zero is treated as non-negative, so 0 and 0.5 share the second colour while
                    // -0.5 takes the first.
                    this.SetTextColor(decimalValue < 0 ? Resources.GetColor(2130968580) : Resources.GetColor(2130968579));
                }
                catch (Exception e)
                {
                    this.ReportException(e);
                }
            }
        }
    }
}
