/*
 * Tests the Utils helpers against a loopback HTTP server that the constructor starts for each
 * test. Serve registers a path's body and returns its address. The background loop answers
 * requests from m_served and records each requested path in m_requested, so tests can check which
 * files were fetched. Dispose closes the listener, which ends that loop.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Utils;
using Xunit;

namespace Program.Tests
{
    public class UtilsTests : IDisposable
    {
        /// <summary>
        /// Gives GetDescription one member with a Description attribute and one without.
        /// </summary>
        private enum EDescribed
        {
            [Description("Described value")]
            Described,
            Plain
        }

        private readonly HttpListener m_listener = new HttpListener();
        private readonly Dictionary<string, byte[]> m_served = new Dictionary<string, byte[]>();
        /// <summary>
        /// Written from the server task and read from test threads, hence a concurrent collection.
        /// </summary>
        private readonly ConcurrentBag<string> m_requested = new ConcurrentBag<string>();
        private readonly string m_url;

        /// <summary>
        /// Serves m_served on a free port of 127.0.0.1.
        /// </summary>
        public UtilsTests()
        {
            // Binding to port 0 lets the OS pick a free port; it is released at once so
            // HttpListener can claim the same number.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            m_url = "http://127.0.0.1:" + port + "/";
            m_listener.Prefixes.Add(m_url);
            m_listener.Start();
            Task.Run(() =>
            {
                while (m_listener.IsListening)
                {
                    HttpListenerContext context;
                    // GetContext throws once Dispose closes the listener, and returning here ends
                    // the task.
                    try { context = m_listener.GetContext(); } catch (Exception) { return; }
                    m_requested.Add(context.Request.Url.AbsolutePath);
                    // Only paths registered through Serve are answered; the body length is set
                    // before writing so the client knows the size.
                    byte[] body = m_served[context.Request.Url.AbsolutePath];
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
        }

        public void Dispose()
        {
            m_listener.Close();
        }

        private string Serve(string path, string text)
        {
            // A later Serve on the same path replaces the earlier body.
            m_served[path] = Encoding.UTF8.GetBytes(text);
            // The leading slash is trimmed because m_url already ends with one: "/setup.exe"
            // becomes m_url + "setup.exe".
            return m_url + path.TrimStart('/');
        }

        [Fact]
        public void VersionOrderIsDecidedAtEachPart()
        {
            Utils.Version a = new Utils.Version { Major = 1, Minor = 2, Release = 3, Build = 4 };
            Utils.Version[] greater =
            {
                new Utils.Version { Major = 2, Minor = 0, Release = 0, Build = 0 },
                new Utils.Version { Major = 1, Minor = 3, Release = 0, Build = 0 },
                new Utils.Version { Major = 1, Minor = 2, Release = 4, Build = 0 },
                new Utils.Version { Major = 1, Minor = 2, Release = 3, Build = 5 },
            };
            foreach (Utils.Version b in greater)
            {
                Assert.True(a < b);
                Assert.False(a > b);
                Assert.True(b > a);
                Assert.False(b < a);
            }
            // Equal versions must be neither less nor greater.
            Utils.Version same = new Utils.Version { Major = 1, Minor = 2, Release = 3, Build = 4 };
            Assert.False(a < same);
            Assert.False(a > same);
        }

        [Fact]
        public void LastVersionIsReadFromTheVersionsJson()
        {
            string url = Serve("/versions.txt",
                "{ \"monitoringTerra\": { \"url\": \"http://example.com/setup.exe\", \"version\": { \"maj\": 1, \"min\": 2, \"release\": 3, \"build\": 4 } }," +
                "  \"dravoTix\": { \"version\": { \"maj\": 9 } }," +
                "  \"partial\": { \"url\": \"u\", \"version\": { \"min\": 5 } } }");

            Utils.Version full = UpdateVersion.getLastVersion(url, SoftwareIris.ToString(ESoftwareIris.MonitoringTerra));
            Assert.Equal((1, 2, 3, 4, "http://example.com/setup.exe"), (full.Major, full.Minor, full.Release, full.Build, full.Url));

            // An absent key gives an all-zero version with a null Url.
            Utils.Version missing = UpdateVersion.getLastVersion(url, "unknown");
            Assert.Equal((0, 0, 0, 0, (string)null), (missing.Major, missing.Minor, missing.Release, missing.Build, missing.Url));

            // This entry has a version of 9 but no url, and the test expects a zero Major and null
            // Url, so it is read like a missing entry.
            Utils.Version without_url = UpdateVersion.getLastVersion(url, SoftwareIris.ToString(ESoftwareIris.DravoTix));
            Assert.Equal((0, (string)null), (without_url.Major, without_url.Url));

            // Absent version fields default to zero while the fields that are given are kept.
            Utils.Version partial = UpdateVersion.getLastVersion(url, "partial");
            Assert.Equal((0, 5, 0, 0, "u"), (partial.Major, partial.Minor, partial.Release, partial.Build, partial.Url));
        }

        [Fact]
        public void DownloadsWriteTheServedBytes()
        {
            // A 300000-character body makes the download span many reads.
            string content = new string('x', 300000);
            string url = Serve("/setup.exe", content);

            ConcurrentBag<int> progress = new ConcurrentBag<int>();
            BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true };
            worker.ProgressChanged += (sender, e) => progress.Add(e.ProgressPercentage);
            string filePath = UpdateVersion.downloadFile(url, worker);
            try
            {
                Assert.Equal(content, File.ReadAllText(filePath));
                // ProgressChanged can arrive after downloadFile returns, so this waits up to five
                // seconds for the 100 report before checking the maximum.
                SpinWait.SpinUntil(() => progress.Contains(100), 5000);
                Assert.Equal(100, progress.Max());
            }
            finally
            {
                File.Delete(filePath);
            }

            // A fresh GUID name keeps this file apart from other runs.
            string target = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".exe");
            using (HttpClient client = new HttpClient())
            {
                client.DownloadFile(new Uri(url), target);
            }
            Assert.Equal(content, File.ReadAllText(target));
            File.Delete(target);
        }

        [Fact]
        public void InstallRefusesASetupNotServedOverHttps()
        {
            string setup = Serve("/setup.exe", "x");
            string list = Serve("/versions.txt",
                "{ \"monitoringTerra\": { \"url\": \"" + setup + "\", \"version\": { \"maj\": 99 } } }");
            // s_url_json is a private static field, so it is swapped through reflection to point
            // at the local list and restored in finally, keeping other tests unaffected.
            FieldInfo field = typeof(UpdateVersion).GetField("s_url_json", BindingFlags.NonPublic | BindingFlags.Static);
            string old_url = (string)field.GetValue(null);
            field.SetValue(null, list);
            try
            {
                BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true };
                // The listed major of 99 is above the zero version, so an update is offered.
                Assert.True(UpdateVersion.canUpdate(new Utils.Version(), ESoftwareIris.MonitoringTerra));
                Assert.False(UpdateVersion.installLastVersion(new Utils.Version(), ESoftwareIris.MonitoringTerra, worker));
                // The setup address is plain http, and the request log shows it was never fetched.
                Assert.DoesNotContain("/setup.exe", m_requested);
            }
            finally
            {
                field.SetValue(null, old_url);
            }
        }

        [Fact]
        public void GetDescriptionReadsTheAttributeOrTheName()
        {
            Assert.Equal("Described value", EDescribed.Described.GetDescription());
            Assert.Equal("Plain", EDescribed.Plain.GetDescription());
            // A value that is not an enum makes GetDescription throw ArgumentException.
            Assert.Throws<ArgumentException>(() => 5.GetDescription());
        }
    }
}
