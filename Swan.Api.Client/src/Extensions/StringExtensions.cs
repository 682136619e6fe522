/*
 * Converts between plain strings and SecureString, copying characters in one direction and
 * marshalling through unmanaged memory in the other.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;

namespace Swan.Api.Client.Extensions
{
    internal static class StringExtensions
    {
        public static SecureString ToSecureString(this string value)
        {
            var result = new SecureString();
            // Appends one character at a time; a null value throws here.
            value.ToCharArray().ToList().ForEach(result.AppendChar);

            return result;
        }

        public static string ToManagedString(this SecureString value)
        {
            var ptr = IntPtr.Zero;
            try
            {
                ptr = Marshal.SecureStringToGlobalAllocUnicode(value);
                return Marshal.PtrToStringUni(ptr);
            }
            finally
            {
                // Runs in finally so the unmanaged plaintext copy is zeroed and freed even if
                // reading it fails.
                Marshal.ZeroFreeGlobalAllocUnicode(ptr);
            }
        }
    }
}
