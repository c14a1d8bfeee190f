using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;
using CalriNor.Common;
using CalriNor.Droid;
using Xamarin.Forms;
using Xunit;

// The app's settings and Forms are process-wide statics, which the host tests also drive.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CalriNor.Tests
{
    /// <summary>
    /// The local news server (stubs/NewsServer) as a child process on a free port, with the app pointed at it:
    /// ServerAPIConfig.APIServer is its address, Forms is initialised on the stand-in UI thread so that
    /// DependencyService gives the Droid SessionService, and the personal folder (the offline store and the settings
    /// file) is a temporary HOME, removed with the server on dispose. Also the collection's definition.
    /// </summary>
    [CollectionDefinition(Name)]
    public sealed class NewsServerFixture : ICollectionFixture<NewsServerFixture>, IDisposable
    {
        public const string Name = "News server";

        readonly Process server;
        readonly string home = Path.Combine(Path.GetTempPath(), "calrinor-tests-" + Guid.NewGuid().ToString("N"));
        readonly string savedHome = Environment.GetEnvironmentVariable("HOME");
        readonly string savedServer = ServerAPIConfig.APIServer;

        /// <summary>The server's base address, as ServerAPIConfig.APIServer holds it ("http://127.0.0.1:PORT/").</summary>
        public string Server { get; }

        /// <summary>The addresses of the GET requests the server has had, in order, from its request log.</summary>
        public List<string> Requests { get; } = new List<string>();

        /// <summary>The personal folder the app writes to during the tests.</summary>
        public string Personal => Path.Combine(home, "Documents");

        /// <summary>
        /// Loads the Droid head with the test assembly, as on the device MainActivity is loaded before Forms.Init: the
        /// first Forms.Init of any test registers its [assembly: Dependency] services (the Droid SessionService).
        /// </summary>
        [ModuleInitializer]
        internal static void LoadDroidHead() => GC.KeepAlive(typeof(SessionService).Assembly);

        public NewsServerFixture()
        {
            string root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "CalriNor.sln")))
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar)) ?? throw new InvalidOperationException("CalriNor.sln not found above " + AppContext.BaseDirectory);
            string configuration = typeof(NewsServerFixture).Assembly.GetCustomAttribute<AssemblyConfigurationAttribute>().Configuration;
            string dll = Path.Combine(root, "stubs", "NewsServer", "bin", configuration, "net10.0", "NewsServer.dll");

            var listening = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            server = new Process { StartInfo = new ProcessStartInfo("dotnet") { WorkingDirectory = Path.GetDirectoryName(dll), RedirectStandardOutput = true, UseShellExecute = false } };
            server.StartInfo.ArgumentList.Add(dll);
            server.StartInfo.ArgumentList.Add("--urls");
            server.StartInfo.ArgumentList.Add("http://127.0.0.1:0");
            // Read to the end, so that the server's request log never fills the pipe.
            server.OutputDataReceived += (s, e) =>
            {
                int at = e.Data?.IndexOf("Now listening on: ") ?? -1;
                if (at >= 0)
                    listening.TrySetResult(e.Data.Substring(at + "Now listening on: ".Length).Trim());
                int get = e.Data?.IndexOf("Request starting HTTP/1.1 GET ") ?? -1;
                if (get >= 0)
                    lock (Requests)
                        Requests.Add(e.Data.Substring(get + "Request starting HTTP/1.1 GET ".Length).Split(' ')[0]);
            };
            server.Start();
            // A test host that another test's crash brings down never disposes the fixture.
            AppDomain.CurrentDomain.UnhandledException += OnHostEnd;
            AppDomain.CurrentDomain.ProcessExit += OnHostEnd;
            server.BeginOutputReadLine();
            if (!listening.Task.Wait(TimeSpan.FromSeconds(60)))
            {
                Dispose();
                throw new TimeoutException("The news server did not start: " + dll);
            }
            Server = listening.Task.Result.TrimEnd('/') + "/";
            ServerAPIConfig.APIServer = Server;

            Directory.CreateDirectory(Personal);
            Environment.SetEnvironmentVariable("HOME", home);

            // As MainActivity.OnCreate and App(): Forms.Init on the UI thread; DeviceType is what App() sets on Android.
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                new Handler().Post(() =>
                {
                    try
                    {
                        if (!Forms.IsInitialized)
                            Forms.Init(Android.App.Application.Context, null);
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                if (!done.Wait(TimeSpan.FromSeconds(30)))
                    error = new TimeoutException("The UI thread did not run Forms.Init.");
            }
            if (error != null)
            {
                Dispose();
                throw error;
            }
            CommonFunctions.DeviceType = "android";
        }

        void OnHostEnd(object sender, EventArgs e) => Dispose();

        public void Dispose()
        {
            AppDomain.CurrentDomain.UnhandledException -= OnHostEnd;
            AppDomain.CurrentDomain.ProcessExit -= OnHostEnd;
            try
            {
                if (!server.HasExited)
                {
                    server.Kill(true);
                    server.WaitForExit(10000);
                }
            }
            catch (InvalidOperationException)
            {
            }
            ServerAPIConfig.APIServer = savedServer;
            Environment.SetEnvironmentVariable("HOME", savedHome);
            try
            {
                Directory.Delete(home, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
