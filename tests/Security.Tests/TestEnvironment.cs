using System;
using System.IO;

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

        public static string NewFolder()
        {
            string folder = Path.Combine(root, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
