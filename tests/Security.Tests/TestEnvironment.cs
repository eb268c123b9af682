using System;
using System.IO;

namespace galmeRo.mSecure.Tests
{
    /// <summary>
    /// Points the program's application-data folder at a temporary folder, so tests never touch
    /// the user's settings, and gives each test a folder of its own.
    /// </summary>
    internal static class TestEnvironment
    {
        private static readonly string root = Path.Combine(Path.GetTempPath(), "SecurityTests-" + Guid.NewGuid().ToString("N"));

        static TestEnvironment()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(root, "config"));
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(root, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
