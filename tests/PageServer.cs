/*
 * A test fixture. The constructor finds the repository root from the test binaries' folder, copies
 * the site data to a temporary file, and picks a free port. It then launches the run script under
 * bash with PORT and SHAREPOINT_DATA set, and polls Url through Get until the page answers.
 * Dispose terminates the script and deletes the data copy. The constructor also calls Dispose when
 * the server never comes up.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace RalteNix.Tests
{
    // Starts example/run on a spare 127.0.0.1 port with a copy of example/site.xml as its SHAREPOINT_DATA,
    // waits for the page, and stops the servers (through the run script's own trap) when the tests end.
    public sealed class PageServer : IDisposable
    {
        private readonly Process run;
        private readonly StringBuilder log = new StringBuilder();

        public PageServer()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Climbs one directory at a time from the folder the tests run in, up to the first
            // ancestor that holds example/run.
            while (!File.Exists(Path.Combine(root, "example", "run")))
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            DataPath = Path.GetTempFileName();
            File.Copy(Path.Combine(root, "example", "site.xml"), DataPath, true);
            // Port 0 lets the system choose a free port; the listener is stopped at once so the
            // server can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Url = "http://127.0.0.1:" + port + "/Default.aspx";

            var info = new ProcessStartInfo("bash", Path.Combine(root, "example", "run"))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            info.EnvironmentVariables["PORT"] = port.ToString();
            info.EnvironmentVariables["SHAREPOINT_DATA"] = DataPath;
            run = Process.Start(info);
            // The two handlers run on other threads, hence the lock; the collected output goes
            // into the exception if the page never answers.
            run.OutputDataReceived += (s, e) => { lock (log) log.AppendLine(e.Data); };
            run.ErrorDataReceived += (s, e) => { lock (log) log.AppendLine(e.Data); };
            run.BeginOutputReadLine();
            run.BeginErrorReadLine();

            DateTime deadline = DateTime.UtcNow.AddMinutes(5);
            while (true)
            {
                try
                {
                    Get(Url);
                    return;
                }
                catch (WebException)
                {
                    // A WebException means the page does not answer yet. The loop gives up once
                    // the script has exited or five minutes have passed, calling Dispose first so
                    // the data copy is deleted.
                    if (run.HasExited || DateTime.UtcNow > deadline)
                    {
                        Dispose();
                        throw new InvalidOperationException("example/run did not serve the page:\n" + log);
                    }
                    Thread.Sleep(1000);
                }
            }
        }

        public string Url { get; private set; }
        public string DataPath { get; private set; }

        public static string Get(string url)
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
                return client.DownloadString(url);
        }

        public void Dispose()
        {
            if (!run.HasExited)
            {
                // Sends SIGTERM to bash so the run script's trap can stop the servers it started;
                // Process.Kill would send SIGKILL, which no trap catches.
                Process.Start("kill", "-TERM " + run.Id).WaitForExit();
                run.WaitForExit(30000);
            }
            File.Delete(DataPath);
        }
    }
}
