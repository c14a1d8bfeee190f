// Stand-in for the Xam.Plugin.Connectivity package, which NuGet does not serve here. It holds only the
// members that CalriNor calls, and reads the state from this machine's network interfaces.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity.Abstractions
{
    public enum ConnectionType { Cellular, WiFi, Desktop, Other }

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public bool IsConnected { get; set; }
    }

    public delegate void ConnectivityChangedEventHandler(object sender, ConnectivityChangedEventArgs e);

    public interface IConnectivity
    {
        bool IsConnected { get; }
        IEnumerable<ConnectionType> ConnectionTypes { get; }
        event ConnectivityChangedEventHandler ConnectivityChanged;
    }
}

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static IConnectivity Current { get; } = new ConnectivityImplementation();
    }

    /// <summary>Connected means at least one interface other than loopback is up.</summary>
    class ConnectivityImplementation : IConnectivity
    {
        bool lastState;

        public ConnectivityImplementation()
        {
            lastState = IsConnected;
            NetworkChange.NetworkAddressChanged += (s, e) => Raise();
            NetworkChange.NetworkAvailabilityChanged += (s, e) => Raise();
        }

        static IEnumerable<NetworkInterface> Up() =>
            NetworkInterface.GetAllNetworkInterfaces().Where(n => n.OperationalStatus == OperationalStatus.Up
                && n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.NetworkInterfaceType != NetworkInterfaceType.Tunnel);

        public bool IsConnected => Up().Any();

        public IEnumerable<ConnectionType> ConnectionTypes => Up().Select(n =>
            n.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 ? ConnectionType.WiFi
            : n.NetworkInterfaceType == NetworkInterfaceType.Ppp || n.NetworkInterfaceType == NetworkInterfaceType.Wwanpp ? ConnectionType.Cellular
            : n.NetworkInterfaceType == NetworkInterfaceType.Ethernet ? ConnectionType.Desktop : ConnectionType.Other).Distinct().ToList();

        public event ConnectivityChangedEventHandler ConnectivityChanged;

        void Raise()
        {
            bool now = IsConnected;
            if (now == lastState) return;
            lastState = now;
            ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs { IsConnected = now });
        }
    }
}
