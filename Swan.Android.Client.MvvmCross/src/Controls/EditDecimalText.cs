/*
 * EditText that limits the digits after the decimal separator through
 * EnforceDecimalPrecisionFilter. The limit comes from the write-only DecimalPrecision property,
 * and until that property is set no filter is installed.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Swan.Android.Client.MvvmCross.Controls.Filters;

namespace Swan.Android.Client.MvvmCross.Controls
{
	public class EditDecimalText
		: EditText
	{
		private EnforceDecimalPrecisionFilter _enforceDecimalPrecisionFilter;
        /// <summary>
        /// Each set builds a new filter and replaces the whole filter array, so any other input
        /// filters on the view are removed.
        /// </summary>
        public int DecimalPrecision
		{
			set { InitialiseFilter(value); }
		}

		protected EditDecimalText(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		public EditDecimalText(Context context)
			: base(context)
		{
		}

		public EditDecimalText(Context context, IAttributeSet attrs)
			: base(context, attrs)
		{
		}

		public EditDecimalText(Context context, IAttributeSet attrs, int defStyle)
			: base(context, attrs, defStyle)
		{
		}

		private void InitialiseFilter(int decimalPlaces)
		{
			_enforceDecimalPrecisionFilter = new EnforceDecimalPrecisionFilter(decimalPlaces);
			SetFilters(new global::Android.Text.IInputFilter[] { _enforceDecimalPrecisionFilter });
		}
	}
}
