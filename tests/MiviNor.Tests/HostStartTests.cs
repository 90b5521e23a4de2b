using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace MiviNor.Tests
{
    /// <summary>
    /// The Android app as a person meets it: the built AndroidHost runs it against the web services stand-in
    /// (on a free 127.0.0.1 port, in this process) and carries out piped commands.
    /// </summary>
    [Collection("WebServices")]
    public class HostStartTests
    {
        private static readonly string Repo = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../.."));

        private static string RunHost(string uri, string home, params string[] commands)
        {
            var start = new ProcessStartInfo("dotnet", Path.Combine(Repo, "build/AndroidHost/bin/Debug/net10.0/AndroidHost.dll"))
            {
                RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
            };
            start.Environment["MIVINOR_SERVER_URI"] = uri;
            start.Environment["ANDROID_RESOURCES_DIR"] = Path.Combine(Repo, "026_MiviNorUIDroid/Resources");
            start.Environment["HOME"] = home;
            using var host = Process.Start(start);
            host.ErrorDataReceived += (s, e) => { };
            host.BeginErrorReadLine();
            var output = host.StandardOutput.ReadToEndAsync();
            host.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
            host.StandardInput.Close();
            if (!host.WaitForExit(120000)) host.Kill(true);
            return output.Result;
        }

        [Fact]
        public void AppStartsAtSignInAndOffersSignUpThroughTheHost()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using var server = new MiviNorServer.StandInServer(port);
            server.Start();
            var uri = server.BaseUri + "WebServices";
            var home = Directory.CreateTempSubdirectory("mivinor-host").FullName;
            try
            {
                var start = RunHost(uri, home, "wait 3", "tap android:button_3", "wait 3");
                Assert.Contains("== MainActivity", start);
                Assert.Contains("-- dialog AlertDialog \"Sign in\"", start);
                Assert.Contains("-- dialog AlertDialog \"Create a new account\"", start);
                Assert.Contains("[edit_firstName] EditText", start);
            }
            finally
            {
                Directory.Delete(home, true);
            }
        }
    }
}
