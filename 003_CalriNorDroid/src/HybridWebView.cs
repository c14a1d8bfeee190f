using System;
using Xamarin.Forms;

namespace CalriNor.Droid
{
    /// <summary>
    /// A web view whose page can call the app: the page's script calls jsBridge.invokeAction(data), which runs the
    /// action registered with RegisterAction.
    /// </summary>
    public class HybridWebView : WebView
    {
        Action<string> action;

        public void RegisterAction(Action<string> callback)
        {
            action = callback;
        }

        public void InvokeAction(string data)
        {
            if (action == null || data == null)
                return;
            action.Invoke(data);
        }
    }
}
