// Stands in for the Android device's Java runtime (Mono.Android/JNI): java.io.UnsupportedEncodingException.
using System;

namespace Java.IO
{
    /// <summary>
    /// Thrown when a named character encoding is not supported.
    /// </summary>
    public class UnsupportedEncodingException : Exception
    {
        public UnsupportedEncodingException(string message) : base(message)
        {
        }
    }
}
