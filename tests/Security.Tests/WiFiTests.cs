/*
 * Drives the Wi-Fi sync link the way the phone does, over a real loopback TCP connection to the
 * socket that SocketController opens. Each test's constructor binds a fresh socket to a new form
 * on a port the system picks, and Dispose closes it; socket state and the DataIsChanged event are
 * static, so each test unhooks its handler and resets state in finally. Send pumps the message
 * loop while a background client waits for the reply.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using galmeRo.mSecure.Controllers;
using galmeRo.mSecure.Conversion;
using galmeRo.mSecure.Model;
using galmeRo.mSecure.Utilities;
using Xunit;
using ZeroconfService;

namespace galmeRo.mSecure.Tests
{
    public class WiFiTests : IDisposable
    {
        private readonly string folder = TestEnvironment.NewFolder();
        private readonly Form form = new Form();

        public WiFiTests()
        {
            // Reading Handle creates the window handle before the form is passed to
            // SocketController.Create.
            IntPtr handle = form.Handle;
            // Port 0 lets the system choose a free port; Send reads the actual one back from
            // LocalPort.
            mSettings.Settings.PortNumber = 0;
            mSettings.Settings.IsWiFiEnabled = true;
            SocketController.ClearSocketState();
            Assert.True(SocketController.Create(form));
        }

        public void Dispose()
        {
            SocketController.Socket.Close();
            form.Dispose();
        }

        /// <summary>
        /// Sends a sync document of a new vault holding one record, pumping messages until the reply comes.
        /// </summary>
        private string sendVault()
        {
            DataController.CreateNewDB(Path.Combine(folder, "phone.mscw"));
            // A password is set before export so the sync document is built with a converter that
            // has one.
            DataController.DB.Converter.Update("pw");
            MSecureData data = DataController.DB.Data;
            data.AddRecord(new MRecord { TypeID = data.Types[0].TypeID, GroupID = Constants.kPersonalGroupID, Description = "Bank" });
            string xml = new ExporterXML(ExporterXML.EnumSyncFormat.Sync, DataController.DB.Converter).CreateMSyncMessage(DataController.DB.Converter, data);
            return Send(xml);
        }

        /// <summary>
        /// Sends a document to the Wi-Fi link as the phone does, pumping messages until the reply comes.
        /// </summary>
        internal static string Send(string xml)
        {
            int port = SocketController.Socket.LocalPort;
            Task<string> reply = Task.Run(() =>
            {
                using (TcpClient client = new TcpClient("127.0.0.1", port))
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(xml);
                    client.GetStream().Write(bytes, 0, bytes.Length);
                    // Shutting down the send side marks the end of the document, so the link can
                    // read to end of stream and then reply; the reply is read until the server
                    // closes.
                    client.Client.Shutdown(SocketShutdown.Send);
                    return new StreamReader(client.GetStream()).ReadToEnd();
                }
            });
            // The reply is awaited by pumping messages on this thread instead of blocking on the
            // task, so work delivered through the form's message loop can run; after 20 seconds
            // the assert fails instead of hanging.
            for (DateTime end = DateTime.Now.AddSeconds(20); !reply.IsCompleted && DateTime.Now < end; Thread.Sleep(10))
            {
                Application.DoEvents();
            }
            Assert.True(reply.IsCompleted);
            return reply.Result;
        }

        [Fact]
        public void SyncDocumentFromThePhoneReachesDataIsChanged()
        {
            object sender = null;
            MSecureData received = null;
            bool working = false;
            // The handler records the sender, the received data and whether the controller reports
            // Working while the event is raised.
            EventHandler<EventArgs<MSecureData>> handler = (s, e) => { sender = s; received = e.Data; working = SocketController.Working; };
            SocketController.DataIsChanged += handler;
            try
            {
                Assert.Equal("OK", sendVault());
            }
            finally
            {
                SocketController.DataIsChanged -= handler;
            }
            Assert.Equal("mSecureData", sender);
            Assert.Equal("Bank", received.Records.Single().Description);
            Assert.True(working);
        }

        [Fact]
        public void BusyOrLockedRefusesTheTransfer()
        {
            bool raised = false;
            EventHandler<EventArgs<MSecureData>> handler = (s, e) => raised = true;
            SocketController.DataIsChanged += handler;
            try
            {
                SocketController.SetSocketStateBusy();
                Assert.Equal("BUSY", sendVault());
                SocketController.SetSocketStateLock();
                Assert.Equal("LOCKED", sendVault());
            }
            finally
            {
                SocketController.DataIsChanged -= handler;
                // Clearing the state in finally keeps a failed assert from leaving the shared
                // controller busy or locked for later tests.
                SocketController.ClearSocketState();
            }
            Assert.False(raised);
        }

        [Fact]
        public void BonjourPublishesBothServicesOnTheSocketsPortAndAgainAfterRestart()
        {
            string[] types = { "_msecuresync._tcp.", "_garveRo_mBackup._tcp." };
            Assert.True(BonjourController.Start(false));
            // Both service types must be published, in this order, on the port the sync socket
            // actually listens on.
            Assert.Equal(types, NetService.Published.Where(s => s.Port == SocketController.Socket.LocalPort).Select(s => s.Type));

            BonjourController.Stop();
            Assert.Empty(NetService.Published);
            // Restarting the socket publishes the same two services again on its new port.
            SocketController.Restart();
            Assert.Equal(types, NetService.Published.Where(s => s.Port == SocketController.Socket.LocalPort).Select(s => s.Type));
            BonjourController.Stop();
        }
    }
}
