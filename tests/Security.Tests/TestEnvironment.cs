using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using galmeRo.mSecure.Utilities;

namespace galmeRo.mSecure.Tests
{
    /// <summary>
    /// Points the program's application-data folder at a temporary folder, so tests never touch
    /// the user's settings, and gives each test a folder of its own. An xdg-open first on the PATH
    /// records the addresses it is given, so no test opens a browser.
    /// </summary>
    internal static class TestEnvironment
    {
        private static readonly string root = Path.Combine(Path.GetTempPath(), "SecurityTests-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// The addresses given to xdg-open, one a line.
        /// </summary>
        public static readonly string Opened = Path.Combine(root, "opened.txt");

        static TestEnvironment()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(root, "config"));
            string bin = Path.Combine(root, "bin");
            Directory.CreateDirectory(bin);
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" >> '" + Opened + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
            Environment.SetEnvironmentVariable("PATH", bin + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
        }

        /// <summary>
        /// The addresses given to xdg-open so far.
        /// </summary>
        public static string[] OpenedAddresses()
        {
            return File.Exists(Opened) ? File.ReadAllLines(Opened) : new string[0];
        }

        /// <summary>
        /// Runs the message loop until done holds, for at most ten seconds.
        /// </summary>
        public static void WaitFor(Func<bool> done)
        {
            for (DateTime end = DateTime.Now.AddSeconds(10); !done() && DateTime.Now < end; Thread.Sleep(20))
            {
                Application.DoEvents();
            }
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(root, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Serves the update check's version file on a free loopback port until it is closed, with
        /// the version that version gives at each request, and points the UpdatesUrl setting at it.
        /// </summary>
        public static HttpListener UpdateSite(Func<string> version)
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            HttpListener site = new HttpListener();
            site.Prefixes.Add("http://127.0.0.1:" + port + "/");
            site.Start();
            Task.Run(() =>
            {
                while (site.IsListening)
                {
                    HttpListenerContext context = site.GetContext();
                    byte[] body = Encoding.UTF8.GetBytes(version() + "\nhttps://vendor.example/security/download\n");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
            mSettings.Settings.UpdatesUrl = "http://127.0.0.1:" + port + "/version.txt";
            return site;
        }
    }
}
