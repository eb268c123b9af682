// Replacement for the Deusty.Net AsyncSocket library, which the package registry does not serve.
// Written from what Security calls: a TCP listener that reads each connection to its end, hands
// the bytes to a handler and writes the handler's reply back before closing the connection.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Deusty.Net
{
    /// <summary>
    /// Listens on a TCP port and serves each connection on a pool thread: everything the peer sends
    /// until it closes its sending side goes to the handler, whose reply is sent back as UTF-8.
    /// </summary>
    public class AsyncSocket
    {
        private readonly TcpListener listener;
        private readonly Func<byte[], string> received;
        private int connections;

        /// <summary>
        /// Starts listening on every local address. Port 0 lets the system pick a free port.
        /// Throws SocketException when the port can't be had (e.g. it is in use).
        /// </summary>
        public AsyncSocket(int port, Func<byte[], string> received)
        {
            this.received = received;
            listener = new TcpListener(IPAddress.Any, port);
            listener.Start();
            LocalPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            accept();
        }

        /// <summary>
        /// The port listened on.
        /// </summary>
        public int LocalPort { get; }

        /// <summary>
        /// The connections being read, handled or answered now.
        /// </summary>
        public int Connections
        {
            get { return Volatile.Read(ref connections); }
        }

        /// <summary>
        /// Stops listening; connections already accepted are still served.
        /// </summary>
        public void Close()
        {
            listener.Stop();
        }

        private async void accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync().ConfigureAwait(false);
                }
                catch (Exception)
                {
                    return; // closed
                }
                serve(client);
            }
        }

        private async void serve(TcpClient client)
        {
            Interlocked.Increment(ref connections);
            try
            {
                using (client)
                {
                    NetworkStream stream = client.GetStream();
                    MemoryStream data = new MemoryStream();
                    await stream.CopyToAsync(data).ConfigureAwait(false);
                    byte[] reply = Encoding.UTF8.GetBytes(received(data.ToArray()));
                    await stream.WriteAsync(reply, 0, reply.Length).ConfigureAwait(false);
                }
            }
            catch (Exception)
            {
                // A peer that drops the connection loses only its own transfer.
            }
            finally
            {
                Interlocked.Decrement(ref connections);
            }
        }
    }
}
