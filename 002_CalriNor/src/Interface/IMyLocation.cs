using System;

namespace CalriNor.Interface
{
    /// <summary>
    /// The device's location service, used by App.OnStart on iOS.
    /// </summary>
    public interface IMyLocation
    {
        void ObtainMyLocation();
        event EventHandler<ILocationEventArgs> locationObtained;
    }

    public interface ILocationEventArgs
    {
        double lat { get; }
        double lng { get; }
        string address { get; }
        string addressMain { get; }
    }
}
