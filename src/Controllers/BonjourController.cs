/*
 * Advertises the program on the local network through Zeroconf (Bonjour) as two services, a backup
 * type and a sync type, under one name and one port. Static Start creates or reuses the shared
 * instance in Current, reads the port the SocketController socket listens on, and passes it to the
 * private Start, which stops any earlier publication, builds both services in Init, then publishes
 * and monitors them. Static Stop and Dispose stop both services and clear Current. A failure to
 * publish is reported through the return value and, if asked, a warning dialog.
 */
using System;
using System.Collections.Generic;
using Deusty.Net;
using galmeRo.mSecure.Utilities;
using System.Globalization;

namespace galmeRo.mSecure.Controllers
{
    public class BonjourController: IDisposable
    {
        /// <summary>
        /// Instance used by the static Start and Stop; the constructor overwrites it, so the most
        /// recently constructed instance is the one they act on.
        /// </summary>
        private static BonjourController Current;
        private ZeroconfService.NetService _backupService;
        private ZeroconfService.NetService _syncService; 

        public BonjourController()
        {
            Current = this;
        }

        public static bool Start(bool showmessage)
        {
            if (Current == null)
            {
                Current = new BonjourController();
            }
            // The advertised port is whatever the shared socket is bound to locally, so the socket
            // should be listening before this runs.
            AsyncSocket Socket = SocketController.Socket;
            int localport = Socket.LocalPort;
            return Current.Start(localport, showmessage);
        }

        public static void Stop()
        {
            if (Current != null)
            {
                DebugLogging.LogMessage("Bonjour Stoping");
                Current.StopService();
                // Clearing Current makes the next static Start build a fresh instance.
                Current = null;
            }
        }

        /// <summary>
        /// Stops the service.
        /// </summary>
        public void Dispose()
        {
            // Calls the static Stop, so it stops whatever instance Current holds, which is this
            // one only if it was the last one constructed.
            Stop();
        }

        /// <summary>
        /// Initializes Bonjour.
        /// </summary>
        /// <param name="backupServiceType"></param>
        /// <param name="syncServiceType"></param>
        /// <param name="serviceName"></param>
        /// <param name="servicePort"></param>
        private void Init(string backupServiceType, string syncServiceType, string serviceName, int servicePort)
        {
            DebugLogging.LogMessage("Bonjour Init");

            // Both services use the same name and port in the "local" domain; only the service
            // type differs.
            _backupService = new ZeroconfService.NetService("local", backupServiceType, serviceName, servicePort);
            _backupService.DidPublishService += new ZeroconfService.NetService.ServicePublished(OnDidPublishService);
            _backupService.DidNotPublishService += new ZeroconfService.NetService.ServiceNotPublished(OnDidNotPublishService);
            _backupService.DidUpdateTXT += new ZeroconfService.NetService.ServiceTXTUpdated(OnDidUpdateTXT);

            _syncService = new ZeroconfService.NetService("local", syncServiceType, serviceName, servicePort);
            _syncService.DidPublishService += new ZeroconfService.NetService.ServicePublished(OnDidPublishService);
            _syncService.DidNotPublishService += new ZeroconfService.NetService.ServiceNotPublished(OnDidNotPublishService);
            _syncService.DidUpdateTXT += new ZeroconfService.NetService.ServiceTXTUpdated(OnDidUpdateTXT);
        }

        private void OnDidPublishService(ZeroconfService.NetService service)
        {
        }

        private void OnDidNotPublishService(ZeroconfService.NetService service, ZeroconfService.DNSServiceException exception)
        {
        }

        private void OnDidUpdateTXT(ZeroconfService.NetService service)
        {
        }

        /// <summary>
        /// Returns true only when both services were published and began monitoring without
        /// throwing.
        /// </summary>
        private bool Start(int port, bool showmessage)
        {
            bool retVal = false;
            string backupserviceType = "_garveRo_mBackup._tcp.";
            string syncserviceType = "_msecuresync._tcp.";
            DebugLogging.LogMessage("Bonjour starting");
            string servicename = GetSource();
            //We can not allow the service name to be longer than 63 characters in length.
            if (servicename.Length > 63)
            {
                // Remove(63, Length - 63) keeps the first 63 characters; a 70-character name
                // becomes Remove(63, 7), leaving 63.
                servicename = servicename.Remove(63, servicename.Length - 63);
            }
            // Init runs outside the try, so an exception there reaches the caller instead of the
            // warning path. A running publication is stopped first, or it would stay advertised.
            StopService();
            Init(backupserviceType, syncserviceType, servicename, port);
            try
            {
                DebugLogging.LogMessage("Publishing sync services");
                // The sync service goes first; if it throws, the backup service is never
                // published, but both fields stay set so the next StopService still cleans them
                // up.
                _syncService.Publish();
                DebugLogging.LogMessage("Starting monitoring sync services");
                _syncService.StartMonitoring();

                DebugLogging.LogMessage("Publishing backup services");
                _backupService.Publish();
                DebugLogging.LogMessage("Starting monitoring backup services");
                _backupService.StartMonitoring();

                DebugLogging.LogMessage("Done start monitoring");
                retVal = true;
            }
            catch (Exception e)
            {
                // On failure a zero PortNumber setting is set to 4070; this does not change the
                // port advertised here or the false result.
                if (Utilities.mSettings.Settings.PortNumber == 0)
                {
                    Utilities.mSettings.Settings.PortNumber = 4070;
                }

                // The exception is logged only when showmessage is true; otherwise it is dropped
                // and only the false return shows the failure. ShowDialog blocks until the user
                // closes the warning.
                if (showmessage)
                {
                    DebugLogging.LogMessage(e.ToString());
                    Forms.BonjourWarningForm frmBonjourWarning = new Forms.BonjourWarningForm();
                    frmBonjourWarning.ShowDialog();
                }
            }
            return retVal;
        }

        public static string GetSource()
        {
            string username;
            // Lowercasing first makes ToTitleCase capitalize only the first letter, so "ADMIN"
            // becomes "Admin" and the name "Admin's Computer".
            username = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(Environment.UserName.ToLower());
            string computername;
            computername = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(Environment.MachineName.ToLower());
            string source = computername;
            // The machine name is used only when the user name is empty.
            if (username.Length > 0)
            {
                source = string.Format("{0}'s Computer", username);
            }
            return source;
        }

        public void StopService()
        {
            if (_backupService != null)
            {
                // Monitoring is stopped before the service itself, and the field is nulled so a
                // repeated call skips it.
                _backupService.StopMonitoring();
                _backupService.Stop();
                _backupService = null;
            }

            if (_syncService != null)
            {
                _syncService.StopMonitoring();
                _syncService.Stop();
                _syncService = null;
            }
        }
    }
}
