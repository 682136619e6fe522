using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Swan.Android.Client.MvvmCross.Controls 
{
	/// <summary>
	/// Text colour follows the sign of Amount; a failure while colouring is reported, never thrown
	/// to the caller.
	/// </summary>
	public class CashAmountView : ErrorReportingTextView
	{
        decimal _amount;

        protected CashAmountView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public CashAmountView (Context context) : base(context)
        {
        }

        public CashAmountView (Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public CashAmountView (Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public decimal Amount
        {
            get
            {
                return _amount;
            }
            set
            {
                _amount = value;
                try
                {
                    // Zero counts as non-negative: -0.01 takes the first colour, while 0 and 5
                    // take the second.
                    this.SetTextColor(_amount < 0 ? Resources.GetColor(2130968589) : Resources.GetColor (2130968588));
                }
                catch (Exception e)
                {
                    this.ReportException(e);
                }
            }
        }
	}
}
