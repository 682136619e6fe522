// Stand-in for Mono.Android: Java.Lang.Object, ICharSequence and String.
using System;
using Android.Runtime;

namespace Java.Lang
{
    /// <summary>
    /// Base of every Android type. There is no Java side here, so the handle is always zero.
    /// </summary>
    public class Object : IJavaObject
    {
        public Object()
        {
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
        }

        public IntPtr Handle
        {
            get { return IntPtr.Zero; }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    public interface ICharSequence : IJavaObject
    {
    }

    public sealed class String : Object, ICharSequence
    {
        private readonly string value;

        public String()
            : this(string.Empty)
        {
        }

        public String(string value)
        {
            this.value = value ?? string.Empty;
        }

        public override string ToString()
        {
            return value;
        }
    }
}
