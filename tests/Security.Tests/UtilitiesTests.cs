/*
 * Exercises standalone helpers: XML date text under a changed time zone and culture, password
 * meter score ranges, the idle timer, icon lookup by resource name and by custom file, and
 * embedded resources. Each test builds its own state, and the date test puts back the process time
 * zone and culture it changes.
 */
using System;
using System.Globalization;
using System.Threading;
using galmeRo.mSecure.ApplicationIdleData;
using galmeRo.mSecure.Controllers;
using galmeRo.mSecure.Utilities;
using Xunit;

namespace galmeRo.mSecure.Tests
{
    public class UtilitiesTests
    {
        [Fact]
        public void XmlDateRoundTripKeepsTheMomentWithANonZeroOffset()
        {
            string oldTz = Environment.GetEnvironmentVariable("TZ");
            CultureInfo oldCulture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // A half-hour offset and a culture whose default calendar is the Thai Buddhist one
                // make offset handling and any culture-dependent formatting show in the text;
                // ClearCachedData makes TimeZoneInfo reread TZ.
                Environment.SetEnvironmentVariable("TZ", "Asia/Kolkata");
                TimeZoneInfo.ClearCachedData();
                Thread.CurrentThread.CurrentCulture = new CultureInfo("th-TH");
                DateTime when = new DateTime(2024, 3, 5, 14, 7, 9, DateTimeKind.Local);

                string text = Constants.GetXMLDateStringFromDate(when);

                // The expected text keeps the Gregorian year, dots between the time parts and a
                // +0530 offset with no colon.
                Assert.Equal("2024-03-05T14.07.09+0530", text);
                Assert.Equal(when, Constants.GetDateTimeFromXMLDateString(text));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = oldCulture;
                Environment.SetEnvironmentVariable("TZ", oldTz);
                TimeZoneInfo.ClearCachedData();
            }
        }

        [Fact]
        public void PasswordMeterOrdersEmptyWeakAndStrong()
        {
            int empty = Password_Meter.Check("");
            int weak = Password_Meter.Check("abc");
            int strong = Password_Meter.Check("Tr0ub4dor&3xyz!");

            // An empty password scores below zero, apart from the 0 to 39 range expected of a weak
            // one.
            Assert.True(empty < 0);
            Assert.InRange(weak, 0, 39);
            Assert.InRange(strong, 80, 100);
        }

        [Fact]
        public void IdleTimerRaisesOnceIdleAndNotWhileStopped()
        {
            using (var idle = new ApplicationIdle())
            {
                int raised = 0;
                // Interlocked guards the count because the handler may run on a thread other than
                // the test thread.
                idle.IdleAsync += (s, e) => Interlocked.Increment(ref raised);
                idle.IdleTime = TimeSpan.FromMilliseconds(200);
                idle.TickInterval = TimeSpan.FromMilliseconds(50);

                idle.Start();
                Assert.True(idle.IsRunning);
                Thread.Sleep(600);
                // With 200 ms idle time and 50 ms ticks, 600 ms spans about three idle periods,
                // yet exactly one raise is expected, and none after Stop.
                Assert.Equal(1, raised);

                idle.Stop();
                Assert.False(idle.IsRunning);
                Thread.Sleep(400);
                Assert.Equal(1, raised);
            }
        }

        [Fact]
        public void TypeIconFindsResourceNamesCSharpWordsAndCustomIcons()
        {
            string folder = TestEnvironment.NewFolder();
            // Custom icons are looked up in Icons under a folder named after the vault file plus
            // _Resources, beside the vault created here.
            DataController.CreateNewDB(System.IO.Path.Combine(folder, "icons.mscw"));
            string icons = System.IO.Path.Combine(folder, "icons_Resources", "Icons");
            System.IO.Directory.CreateDirectory(icons);
            using (var custom = new System.Drawing.Bitmap(7, 5))
            {
                custom.Save(System.IO.Path.Combine(icons, "mine.jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
            }

            Assert.NotNull(TypeIcon.GetImage("blank.png"));
            Assert.NotNull(TypeIcon.GetImage("lock"));
            // The 7-pixel width tells the custom JPEG apart from built-in images; it is found by
            // name without its extension.
            Assert.Equal(7, TypeIcon.GetImage("mine").Width);
            Assert.Null(TypeIcon.GetImage("no-such-icon"));
        }

        [Fact]
        public void EmbeddedResourcesLoadFromTheBuiltAssembly()
        {
            Assert.Equal("All Types", Resources.Localization.Localization.All_Types);
            // The resource named lock is reached as _lock because lock is a C# keyword.
            Assert.NotNull(Properties.Resources._lock);
        }
    }
}
