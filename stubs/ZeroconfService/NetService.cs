// Stand-in for the ZeroconfService library's NetService. The Bonjour responder it talks to is not
// on these machines, so this one sends nothing on the network: Publish records the service in
// Published and raises DidPublishService, and Stop takes it out again.
using System.Collections.Generic;

namespace ZeroconfService
{
	/// <summary>
	/// One service (type, name and port in a domain) to advertise.
	/// </summary>
	public class NetService
	{
		public delegate void ServicePublished( NetService service );
		public delegate void ServiceNotPublished( NetService service, DNSServiceException exception );
		public delegate void ServiceTXTUpdated( NetService service );

		public event ServicePublished DidPublishService;
#pragma warning disable 67
		/// <summary>
		/// Never raised: the stand-in can't fail to publish.
		/// </summary>
		public event ServiceNotPublished DidNotPublishService;
		/// <summary>
		/// Never raised: the stand-in keeps no TXT record.
		/// </summary>
		public event ServiceTXTUpdated DidUpdateTXT;
#pragma warning restore 67

		/// <summary>
		/// The services published and not stopped since, oldest first.
		/// </summary>
		public static readonly List<NetService> Published = new List<NetService>();

		public NetService( string domain, string type, string name, int port )
		{
			Domain = domain;
			Type = type;
			Name = name;
			Port = port;
		}

		public string Domain { get; }
		public string Type { get; }
		public string Name { get; }
		public int Port { get; }

		public void Publish()
		{
			Published.Add( this );
			DidPublishService?.Invoke( this );
		}

		public void StartMonitoring()
		{
		}

		public void StopMonitoring()
		{
		}

		public void Stop()
		{
			Published.Remove( this );
		}
	}
}
