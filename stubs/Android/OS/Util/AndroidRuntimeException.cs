// Stands in for the Android device/OS (Mono.Android): the OS's own run-time error. It is not the real thing.
using System;

namespace Android.Util
{
    /// <summary>
    /// An error the OS raises when an app asks for something it cannot do.
    /// </summary>
    public class AndroidRuntimeException : Exception
    {
        public AndroidRuntimeException(string message) : base(message)
        {
        }
    }
}
