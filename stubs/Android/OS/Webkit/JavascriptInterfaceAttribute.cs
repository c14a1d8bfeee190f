// Stands in for the Android device/OS (Mono.Android): marks a method a web page's script may call. It is not the
// real thing.
using System;

namespace Android.Webkit
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class JavascriptInterfaceAttribute : Attribute
    {
    }
}
