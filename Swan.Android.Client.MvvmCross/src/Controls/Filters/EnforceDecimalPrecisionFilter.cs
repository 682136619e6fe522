/*
 * Android input filter that rejects typed text which would leave more than decimalPrecision
 * characters after the current culture's currency decimal separator.
 */
using System.Globalization;
using Android.Text;
using Java.Lang;

namespace Swan.Android.Client.MvvmCross.Controls.Filters
{
	public class EnforceDecimalPrecisionFilter
		: Java.Lang.Object, IInputFilter
	{
		private readonly int decimalPrecision;

		public EnforceDecimalPrecisionFilter(int decimalPrecision)
		{
			this.decimalPrecision = decimalPrecision;
		}

		public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
		{
			string oldText = dest.ToString();

			// Only appends at the end of the text are checked; edits anywhere else pass
			// unfiltered.
			if (dstart != oldText.Length)
			{
				return null;
			}

			string text = oldText + source;

			int index = text.IndexOf(CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
			// E.g. precision 2 with '.': "1.2" plus "3" gives "1.23", length 4 equals 1+1+2, so
			// null accepts it; a further "4" makes length 5, so an empty string replaces the
			// insert.
			if (index > -1 && text.Length > index + 1 + decimalPrecision)
			{
				return new Java.Lang.String();
			}

			return null;
		}
	}
}
