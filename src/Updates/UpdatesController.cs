using System;
using System.Net;
using System.Reflection;
using galmeRo.mSecure.Resources.Localization;
using galmeRo.mSecure.Utilities;

namespace galmeRo.mSecure.Updates
{
    /// <summary>
    /// Asks the update site (mSettings.UpdatesUrl) for the latest version of Security and tells
    /// the user whether it is newer than the running one. The site's file is plain text: the latest
    /// version ("1.2.3") on its first line, the download address on its second.
    /// </summary>
    public class UpdatesController
    {
        #region Fields

        private readonly bool silent;

        #endregion

        #region Constructors

        /// <param name="silent">true: only a newer version is shown; a check that finds nothing
        /// new, or fails, shows nothing.</param>
        public UpdatesController(bool silent)
        {
            this.silent = silent;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads the update site, records the date of a successful check in the settings and
        /// saves them, and tells the user what it found.
        /// </summary>
        public void CheckForNewVerion()
        {
            string[] lines;
            try
            {
                using (WebClient client = new WebClient())
                {
                    lines = client.DownloadString(mSettings.Settings.UpdatesUrl).Split('\n');
                }
            }
            catch (WebException ex)
            {
                DebugLogging.LogMessage("Update site not read: " + ex.Message);
                if (!silent)
                    MShow.Error(Localization.Cant_access_web_site_with_updates, Localization.Download_Error);
                return;
            }

            Version latest;
            if (lines.Length < 2 || !Version.TryParse(lines[0].Trim(), out latest))
            {
                if (!silent)
                    MShow.Error(Localization.Cant_get_new_version, Localization.Download_Error);
                return;
            }

            mSettings.Settings.LastCheckUpdatesDate = DateTime.Now;
            mSettings.Settings.Save();

            if (latest > Assembly.GetExecutingAssembly().GetName().Version)
            {
                string version = string.Format(Localization.version_0_1_2, latest.Major, latest.Minor, latest.Build);
                MShow.Info(string.Format("A new version of Security is available: {0}.\r\nDownload it from {1}", version, lines[1].Trim()), "Update Available");
            }
            else if (!silent)
            {
                MShow.Info(Localization.This_version_of_mSecure__is_the_current_version, Localization.Version);
            }
        }

        #endregion
    }
}
