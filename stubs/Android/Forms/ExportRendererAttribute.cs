// Stands in for the Xamarin.Forms Android platform (Xamarin.Forms.Platform.Android.dll); it is not the real thing.
using System;

namespace Xamarin.Forms
{
    /// <summary>
    /// Names the renderer Forms.Init registers for an element type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }
}
