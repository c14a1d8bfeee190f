// Stands in for the Android device/OS (Mono.Android): a service's entry in the app's manifest. It is not the real
// thing.
using System;

namespace Android.App
{
    /// <summary>
    /// Declares a service to the device; an undeclared service cannot be started.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ServiceAttribute : Attribute
    {
    }
}
