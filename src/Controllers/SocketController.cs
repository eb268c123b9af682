using System;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Deusty.Net;
using galmeRo.mSecure.Conversion;
using galmeRo.mSecure.Model;
using galmeRo.mSecure.Utilities;

namespace galmeRo.mSecure.Controllers
{
    /// <summary>
    /// The Wi-Fi link: listens for the phone app, which sends one XML document (the sync form or a
    /// backup) per connection, reads it into an MSecureData on the main window's thread and raises
    /// DataIsChanged. While the program is busy or locked a transfer is refused.
    /// </summary>
    public static class SocketController
    {
        private enum SocketState { Free, Busy, Lock }

        private static Form mform;
        private static SocketState state;

        /// <summary>
        /// Raised on the main window's thread with the data received; the sender is the name of the
        /// document's root element, "mSecureData" for the sync form.
        /// </summary>
        public static event EventHandler<EventArgs<MSecureData>> DataIsChanged;

        /// <summary>
        /// The listening socket; null until Create succeeds.
        /// </summary>
        public static AsyncSocket Socket { get; private set; }

        /// <summary>
        /// True while a transfer is being received or handled.
        /// </summary>
        public static bool Working
        {
            get { return Socket != null && Socket.Connections > 0; }
        }

        /// <summary>
        /// Keeps form, through which events are raised and Restart listens again, and listens on
        /// the port set in the settings (0 = one the system picks) while Wi-Fi is on. Returns false
        /// when Wi-Fi is off or the port can't be had.
        /// </summary>
        public static bool Create(Form form)
        {
            mform = form;
            return mSettings.Settings.IsWiFiEnabled && listen();
        }

        /// <summary>
        /// Listens again on the port now set, and advertises it when Wi-Fi is on.
        /// </summary>
        public static void Restart()
        {
            if (Socket != null)
            {
                Socket.Close();
                Socket = null;
            }
            if (mform != null && mSettings.Settings.IsWiFiEnabled && listen())
            {
                BonjourController.Start(false);
            }
        }

        public static void SetSocketStateBusy()
        {
            state = SocketState.Busy;
        }

        public static void SetSocketStateLock()
        {
            state = SocketState.Lock;
        }

        public static void ClearSocketState()
        {
            state = SocketState.Free;
        }

        private static bool listen()
        {
            try
            {
                Socket = new AsyncSocket(mSettings.Settings.PortNumber, received);
                return true;
            }
            catch (SocketException e)
            {
                DebugLogging.LogMessage(e.ToString());
                return false;
            }
        }

        /// <summary>
        /// Runs on a pool thread for each document; returns the reply for the phone.
        /// </summary>
        private static string received(byte[] data)
        {
            string reply = "ERROR";
            try
            {
                mform.Invoke((MethodInvoker)delegate { reply = handle(Encoding.UTF8.GetString(data)); });
            }
            catch (Exception e)
            {
                DebugLogging.LogMessage(e.ToString());
            }
            return reply;
        }

        private static string handle(string xml)
        {
            if (state != SocketState.Free)
            {
                return state == SocketState.Busy ? "BUSY" : "LOCKED";
            }
            // May ask for the password when the document was written with another one.
            MSecureData data = new ImporterXML(DataController.DB.Converter).GetData(xml);
            string root = Regex.Match(xml, @"<(\w+)").Groups[1].Value;
            DataIsChanged?.Invoke(root, new EventArgs<MSecureData>(data));
            return "OK";
        }
    }
}
