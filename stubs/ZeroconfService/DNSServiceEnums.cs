// Part of the ZeroconfService library that the first commit lacks: the DNSService enums that
// mDNSImports.cs and DNSServiceException.cs name. Only the types are used; no member is read.
namespace ZeroconfService
{
	/// <summary>
	/// Flags passed to and returned by the DNSService calls.
	/// </summary>
	[System.Flags]
	public enum DNSServiceFlags : uint
	{
		None = 0
	}

	/// <summary>
	/// The result code of a DNSService call; 0 is success.
	/// </summary>
	public enum DNSServiceErrorType : int
	{
		NoError = 0
	}

	/// <summary>
	/// A DNS resource record type.
	/// </summary>
	public enum DNSServiceType : ushort
	{
		TXT = 16
	}

	/// <summary>
	/// A DNS resource record class.
	/// </summary>
	public enum DNSServiceClass : ushort
	{
		IN = 1
	}
}
