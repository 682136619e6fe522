using Android.Content;
using Android.Runtime;
using Android.Util;
using System;

namespace Swan.Android.Client.MvvmCross.Controls
{
    /// <summary>
    /// Colours a direction label by the sign of Amount; colouring errors are reported rather than
    /// thrown.
    /// </summary>
    public class DirectionLabelView : ErrorReportingTextView
    {
        private decimal amount;

        protected DirectionLabelView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public DirectionLabelView(Context context)
            : base(context)
        {
        }

        public DirectionLabelView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public DirectionLabelView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
        }

        public decimal Amount
        {
            get
            {
                return amount;
            }
            set
            {
                amount = value;
                try
                {
                    // Only negatives take the first colour: -1 does, while 0 and 1 take the
                    // second.
                    this.SetTextColor(amount < 0 ? Resources.GetColor(2130968584) : Resources.GetColor(2130968583));
                }
                catch (Exception e)
                {
                    this.ReportException(e);
                }
            }
        }
    }
}
