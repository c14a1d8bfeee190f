// Stand-in for the Xam.Plugin.Connectivity package, which NuGet does not serve here. It holds only the
// members that CalriNor calls, and reads the state from this machine's network interfaces, unless the device's
// connection is switched off (SetNetwork), as the launcher's `network off` does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Sockets;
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

        /// <summary>
        /// Switches the device's connection off or on: off, IsConnected is false and the process's web requests fail
        /// as without a connection; on, the machine's interfaces decide again. ConnectivityChanged is raised when the
        /// state changes.
        /// </summary>
        public static void SetNetwork(bool on) => ((ConnectivityImplementation)Current).SetNetwork(on);
    }

    /// <summary>
    /// The proxy every HttpClient of the process uses (HttpClient.DefaultProxy): none while the device is connected;
    /// while it is off, a local port that refuses connections, so that requests fail.
    /// </summary>
    class NoConnectionProxy : IWebProxy
    {
        readonly Socket closed = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        public bool Off;

        public NoConnectionProxy()
        {
            closed.Bind(new IPEndPoint(IPAddress.Loopback, 0));
        }

        public ICredentials Credentials { get; set; }

        public Uri GetProxy(Uri destination) => Off ? new Uri("http://localhost:" + ((IPEndPoint)closed.LocalEndPoint).Port) : null;

        public bool IsBypassed(Uri host) => !Off;
    }

    /// <summary>Connected means at least one interface other than loopback is up.</summary>
    class ConnectivityImplementation : IConnectivity
    {
        bool lastState;
        readonly NoConnectionProxy proxy = new NoConnectionProxy();

        public ConnectivityImplementation()
        {
            // HttpClient.DefaultProxy exists from .NET Core 3.0 on; netstandard2.0 does not declare it.
            typeof(HttpClient).GetProperty("DefaultProxy")?.SetValue(null, proxy);
            lastState = IsConnected;
            NetworkChange.NetworkAddressChanged += (s, e) => Raise();
            NetworkChange.NetworkAvailabilityChanged += (s, e) => Raise();
        }

        static IEnumerable<NetworkInterface> Up() =>
            NetworkInterface.GetAllNetworkInterfaces().Where(n => n.OperationalStatus == OperationalStatus.Up
                && n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.NetworkInterfaceType != NetworkInterfaceType.Tunnel);

        public bool IsConnected => !proxy.Off && Up().Any();

        public IEnumerable<ConnectionType> ConnectionTypes => Up().Select(n =>
            n.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 ? ConnectionType.WiFi
            : n.NetworkInterfaceType == NetworkInterfaceType.Ppp || n.NetworkInterfaceType == NetworkInterfaceType.Wwanpp ? ConnectionType.Cellular
            : n.NetworkInterfaceType == NetworkInterfaceType.Ethernet ? ConnectionType.Desktop : ConnectionType.Other).Distinct().ToList();

        public event ConnectivityChangedEventHandler ConnectivityChanged;

        public void SetNetwork(bool on)
        {
            proxy.Off = !on;
            Raise();
        }

        void Raise()
        {
            bool now = IsConnected;
            if (now == lastState) return;
            lastState = now;
            ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs { IsConnected = now });
        }
    }
}
