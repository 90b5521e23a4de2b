/*
 * Runs the InstallerAnalyticsLight program as a child process whose HTTP proxy is a loopback
 * listener, then checks the request lines that listener recorded. Listen must be started first, so
 * that its port can be handed to Run. Run returns only after the child exits. Each test stops its
 * listener in finally, which ends the accept loop.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace MiviNor.Tests
{
    // Runs the built InstallerAnalyticsLight as a child process whose http_proxy points at a local
    // listener, so the hits meant for the collector land on 127.0.0.1 and are recorded here.
    public class InstallerAnalyticsLightTests
    {
        /// <summary>
        /// The nine arguments in the order the program takes them, the first naming the
        /// environment; the success test expects these values back in the query strings, e.g.
        /// "Win11" as both dl and ea.
        /// </summary>
        static readonly string[] Nine = { "Stage", "Win11", "Full", "Cat", "Sub", "en", "Lic", "Pro", "1.2.3" };

        static int Run(string[] args, int proxyPort)
        {
            var psi = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "InstallerAnalyticsLight.dll"));
            foreach (var a in args) psi.ArgumentList.Add(a);
            // Both spellings are set and both no_proxy spellings removed, so an inherited proxy
            // setting cannot send the hits past the listener.
            psi.Environment["http_proxy"] = psi.Environment["HTTP_PROXY"] = "http://127.0.0.1:" + proxyPort;
            psi.Environment.Remove("no_proxy");
            psi.Environment.Remove("NO_PROXY");
            using var p = Process.Start(psi);
            // Draining both streams keeps the child from blocking on a full pipe; the results are
            // never used.
            p.StandardOutput.ReadToEndAsync();
            p.StandardError.ReadToEndAsync();
            Assert.True(p.WaitForExit(60000), "program did not exit");
            return p.ExitCode;
        }

        // Records the request line of every request and answers 200 with an empty body.
        static (TcpListener, ConcurrentQueue<string>) Listen()
        {
            // Port 0 lets the OS choose a free port, read back from LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var lines = new ConcurrentQueue<string>();
            Task.Run(async () =>
            {
                while (true)
                {
                    TcpClient c;
                    // Stopping the listener makes the pending accept throw, which ends this loop.
                    try { c = await listener.AcceptTcpClientAsync(); } catch { return; }
                    using (c)
                    {
                        var s = c.GetStream();
                        var buf = new byte[65536];
                        var text = "";
                        int n;
                        // Reads until the blank line that ends the headers, or until the client
                        // closes; only the request line is kept.
                        while (!text.Contains("\r\n\r\n") && (n = s.Read(buf, 0, buf.Length)) > 0)
                            text += Encoding.ASCII.GetString(buf, 0, n);
                        // Each request line is queued before its response is written, so once the
                        // child has exited every completed hit is already here.
                        lines.Enqueue(text.Split("\r\n")[0]);
                        s.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"));
                    }
                }
            });
            return (listener, lines);
        }

        [Fact]
        public void StageRunSendsPageviewThenEventWithArgumentValues()
        {
            var (listener, lines) = Listen();
            try
            {
                Assert.Equal(0, Run(Nine, ((IPEndPoint)listener.LocalEndpoint).Port));
                var hits = lines.ToArray();
                Assert.Equal(2, hits.Length);
                // Through a proxy the request line carries the absolute URL.
                Assert.StartsWith("GET http://www.google-analytics.com/collect?v=1&tid=UA-STAGE-TRACKING-ID&", hits[0]);
                Assert.Contains("&t=pageview&uid=123456&ul=en&dl=Win11&dh=RentaFen&dt=Full&cd1=Cat&cd2=Sub&cd3=Lic&cd4=Pro&cd5=1.2.3&z=", hits[0]);
                Assert.Contains("&t=event&ec=Full&ea=Win11&el=Sub&ev=0&uid=123456&ul=en&dl=Cat&dh=RentaFen&dt=Cat&cd1=Cat&cd2=Sub&cd3=Lic&cd4=Pro&cd5=1.2.3&z=", hits[1]);
            }
            finally { listener.Stop(); }
        }

        [Theory]
        [InlineData(8, "Stage")]
        [InlineData(9, "Dev")]
        public void TooFewArgumentsOrUnknownEnvironmentSendsNothing(int count, string environment)
        {
            // Count 8 keeps "Stage" but drops the last argument; count 9 keeps all nine with an
            // unknown environment. Both must exit 0 and send nothing.
            var args = Nine.Take(count).ToArray();
            args[0] = environment;
            var (listener, lines) = Listen();
            try
            {
                Assert.Equal(0, Run(args, ((IPEndPoint)listener.LocalEndpoint).Port));
                Assert.Empty(lines);
            }
            finally { listener.Stop(); }
        }

        [Fact]
        public void ExitsNormallyWhenNothingListens()
        {
            // Binds a free port and releases it, so connections to the proxy are refused; the
            // program must still exit 0.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Assert.Equal(0, Run(Nine, port));
        }
    }
}
