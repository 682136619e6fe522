// Stand-in for Mono.Android: Android.Text (IInputFilter, ISpanned, SpannedString, TextChangedEventArgs).
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Lang;

namespace Android.Text
{
    public interface ISpanned : ICharSequence
    {
    }

    public class SpannedString : Java.Lang.Object, ISpanned
    {
        private readonly string text;

        public SpannedString(string text)
        {
            this.text = text ?? string.Empty;
        }

        public override string ToString()
        {
            return text;
        }
    }

    /// <summary>
    /// Asked before text is put into a field: returns null to keep source[start..end) as it is,
    /// or the text to put in its place.
    /// </summary>
    public interface IInputFilter : IJavaObject
    {
        ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after)
        {
            Text = text;
            Start = start;
            BeforeCount = before;
            AfterCount = after;
        }

        public IEnumerable<char> Text { get; private set; }

        public int Start { get; private set; }

        public int BeforeCount { get; private set; }

        public int AfterCount { get; private set; }
    }
}
