/*
 * Declares managed signatures for the DNS-SD C API in dnssd.dll: the callback delegate types and
 * the functions that start browse, resolve, record query, domain enumeration and registration
 * operations. Each start function returns an error code and writes an operation reference into
 * sdRef. The caller then waits for the socket from DNSServiceRefSockFD to become readable, calls
 * DNSServiceProcessResult to run the matching callback on that thread, and finally releases the
 * reference with DNSServiceRefDeallocate. Text parameters pass through the UTF8Marshaler custom
 * marshaler, which is named by its full type name, so renaming or moving that type breaks
 * marshaling at run time.
 */
using System;
using System.Runtime.InteropServices;

namespace ZeroconfService
{
#pragma warning disable 1591

	/// <summary>
	/// Wrapper class for DNSService* APIs
	/// </summary>
	internal class mDNSImports
	{
		#region DNSService callbacks

		/// <summary>
		/// Called once for each service found or lost during a browse; the flags tell an add from a
		/// remove and whether more replies are queued. The delegate instance passed to
		/// DNSServiceBrowse must stay referenced from managed code until the reference is
		/// deallocated, or the garbage collector may collect it while native code still calls it.
		/// </summary>
		public delegate void DNSServiceBrowseReply( IntPtr sdRef,
		                                            DNSServiceFlags flags,
			                                        uint interfaceIndex,
		                                            DNSServiceErrorType errorCode,
		                                            [MarshalAs( UnmanagedType.CustomMarshaler, MarshalType = "ZeroconfService.UTF8Marshaler" )]
		                                                string serviceName,
		                                            [MarshalAs( UnmanagedType.CustomMarshaler, MarshalType = "ZeroconfService.UTF8Marshaler" )]
		                                                string regtype,
		                                            [MarshalAs( UnmanagedType.CustomMarshaler, MarshalType = "ZeroconfService.UTF8Marshaler" )]
		                                                string replyDomain,
		                                           IntPtr context );

		/// <summary>
		/// Receives one domain per call from DNSServiceEnumerateDomains; it carries only the domain
		/// name, with no service or host.
		/// </summary>
		public delegate void DNSServiceDomainEnumReply( IntPtr sdRef,
		                                                DNSServiceFlags flags,
				                                        uint interfaceIndex,
		                                                DNSServiceErrorType errorCode,
		                                            [MarshalAs( UnmanagedType.CustomMarshaler, MarshalType = "ZeroconfService.UTF8Marshaler" )]
		                                                string replyDomain,
		                                                IntPtr context );

		/// <summary>
		/// rData is marshaled as an array whose length comes from the parameter at zero-based index
		/// 7, rdLength; inserting or moving a parameter before it would make the marshaler read the
		/// wrong length.
		/// </summary>
		public delegate void DNSServiceQueryReply( IntPtr sdRef,
		                                           DNSServiceFlags flags,
		                                           uint interfaceIndex,
		                                           DNSServiceErrorType errorCode,
		                                           [MarshalAs( UnmanagedType.CustomMarshaler, MarshalType = "ZeroconfService.UTF8Marshaler" )]
		                                               string fullname,
		                                           DNSServiceType rrType,
		                                           DNSServiceClass rrClass,
		                                           ushort rdLength,
		                                           [MarshalAs( UnmanagedType.LPArray, SizeParamIndex = 7 )]
		                                               byte[] rData,
		                                           uint ttl,
		                                           IntPtr context );

		/// <summary>
		/// Unlike the other replies it has no interface index, matching the native register
		/// callback, so its parameter order differs from theirs. name can differ from the one
		/// requested when the native side renames the service on a conflict.
		/// </summary>
		public delegate void DNSServiceRegisterReply( IntPtr sdRef,
		                                              DNSServiceFlags flags,
		                                              DNSServiceErrorType errorCode,
		                                              [MarshalAs( UnmanagedType.CustomMarshaler, MarshalType = "ZeroconfService.UTF8Marshaler" )]
		                                                  string name,
		                                              [MarshalAs( UnmanagedType.CustomMarshaler, MarshalType = "ZeroconfService.UTF8Marshaler" )]
		                                                  string regtype,
		                                              [MarshalAs( UnmanagedType.CustomMarshaler, MarshalType = "ZeroconfService.UTF8Marshaler" )]
		                                                  string domain,
		                                              IntPtr context );

		/// <summary>
		/// txtRecord takes its length from txtLen at zero-based index 7. port arrives in network
		/// byte order from the native API, so it needs swapping before use as a host-order port
		/// number.
		/// </summary>
		public delegate void DNSServiceResolveReply( IntPtr sdRef,
		                                             DNSServiceFlags flags,
		                                             uint interfaceIndex,
		                                             DNSServiceErrorType errorCode,
		                                             [MarshalAs( UnmanagedType.CustomMarshaler, MarshalType = "ZeroconfService.UTF8Marshaler" )]
		                                             	 string fullname,
		                                             [MarshalAs( UnmanagedType.CustomMarshaler, MarshalType = "ZeroconfService.UTF8Marshaler" )]
		                                              	 string hosttarget,
		                                             ushort port,
		                                             ushort txtLen,
		                                             [MarshalAs( UnmanagedType.LPArray, SizeParamIndex = 7 )]
		                                             	 byte[] txtRecord,
		                                             IntPtr context );

		#endregion

		/// <summary>
		/// Gives the socket descriptor behind an operation reference, which the caller polls for
		/// readability before processing results.
		/// </summary>
		[DllImport( "dnssd.dll", EntryPoint = "DNSServiceRefSockFD" )]
		public static extern int DNSServiceRefSockFD( IntPtr sdRef );

		/// <summary>
		/// Reads one reply from the operation's socket and invokes its callback on the calling
		/// thread; if no reply is ready it blocks until one arrives.
		/// </summary>
		[DllImport( "dnssd.dll", EntryPoint = "DNSServiceProcessResult" )]
		public static extern DNSServiceErrorType DNSServiceProcessResult( IntPtr sdRef );

		/// <summary>
		/// Ends the operation and frees the reference, so no further callbacks arrive and the
		/// pointer must not be passed to any other call. It is needed once for each reference a
		/// start function returned with success.
		/// </summary>
		[DllImport( "dnssd.dll", EntryPoint = "DNSServiceRefDeallocate" )]
		public static extern void DNSServiceRefDeallocate( IntPtr sdRef );

		/// <summary>
		/// sdRef is valid only when the return value reports no error. An interfaceIndex of 0 asks
		/// for all interfaces, and a null domain uses the default browse domains.
		/// </summary>
		[DllImport( "dnssd.dll", EntryPoint = "DNSServiceBrowse" )]
		public static extern DNSServiceErrorType DNSServiceBrowse( out IntPtr sdRef,
		                                                           DNSServiceFlags flags,
                                                                   uint interfaceIndex,
		                                                           [MarshalAs( UnmanagedType.CustomMarshaler, MarshalType = "ZeroconfService.UTF8Marshaler" )]
		                                                               string regtype,
		                                                           [MarshalAs( UnmanagedType.CustomMarshaler, MarshalType = "ZeroconfService.UTF8Marshaler" )]
		                                                               string domain,
		                                                           DNSServiceBrowseReply callBack,
		                                                           IntPtr context );

		/// <summary>
		/// name, regtype and domain are normally the three strings a browse reply delivered, passed
		/// back unchanged.
		/// </summary>
		[DllImport( "dnssd.dll", EntryPoint = "DNSServiceResolve" )]
		public static extern DNSServiceErrorType DNSServiceResolve( out IntPtr sdRef,
		                                                            DNSServiceFlags flags,
		                                                            uint interfaceIndex,
		                                                            [MarshalAs( UnmanagedType.CustomMarshaler, MarshalType = "ZeroconfService.UTF8Marshaler" )]
		                                                                string name,
		                                                            [MarshalAs( UnmanagedType.CustomMarshaler, MarshalType = "ZeroconfService.UTF8Marshaler" )]
		                                                                string regtype,
		                                                            [MarshalAs( UnmanagedType.CustomMarshaler, MarshalType = "ZeroconfService.UTF8Marshaler" )]
		                                                                string domain,
		                                                            DNSServiceResolveReply callBack,
		                                                            IntPtr context );

		/// <summary>
		/// Queries one DNS record type and class for a full name; each answer arrives through
		/// DNSServiceQueryReply with its raw record data.
		/// </summary>
		[DllImport( "dnssd.dll", EntryPoint = "DNSServiceQueryRecord" )]
		public static extern DNSServiceErrorType DNSServiceQueryRecord( out IntPtr sdRef,
		                                                                DNSServiceFlags flags,
		                                                                uint interfaceIndex,
		                                                                [MarshalAs( UnmanagedType.CustomMarshaler, MarshalType = "ZeroconfService.UTF8Marshaler" )]
		                                                                    string fullname,
		                                                                DNSServiceType rrType,
		                                                                DNSServiceClass rrClass,
		                                                                DNSServiceQueryReply callBack,
		                                                                IntPtr context );

		/// <summary>
		/// The flags select which domain list is enumerated, such as browse or registration
		/// domains.
		/// </summary>
		[DllImport( "dnssd.dll", EntryPoint = "DNSServiceEnumerateDomains" )]
		public static extern DNSServiceErrorType DNSServiceEnumerateDomains( out IntPtr sdRef,
		                                                                     DNSServiceFlags flags,
		                                                                     uint interfaceIndex,
		                                                                     DNSServiceDomainEnumReply callBack,
		                                                                     IntPtr context );

		/// <summary>
		/// txtRecord has no SizeParamIndex here, so txtLen must equal the byte count of the array
		/// passed, and port is given in network byte order. A null name or host lets the native
		/// side use its defaults.
		/// </summary>
		[DllImport( "dnssd.dll", EntryPoint = "DNSServiceRegister" )]
		public static extern DNSServiceErrorType DNSServiceRegister( out IntPtr sdRef,
		                                                             DNSServiceFlags flags,
		                                                             uint interfaceIndex,
		                                                             [MarshalAs( UnmanagedType.CustomMarshaler, MarshalType = "ZeroconfService.UTF8Marshaler" )]
		                                                                 string name,
		                                                             [MarshalAs( UnmanagedType.CustomMarshaler, MarshalType = "ZeroconfService.UTF8Marshaler" )]
		                                                                 string regtype,
		                                                             [MarshalAs( UnmanagedType.CustomMarshaler, MarshalType = "ZeroconfService.UTF8Marshaler" )]
		                                                                 string domain,
		                                                             [MarshalAs( UnmanagedType.CustomMarshaler, MarshalType = "ZeroconfService.UTF8Marshaler" )]
		                                                                string host,
		                                                            ushort port,
		                                                            ushort txtLen,
		                                                            byte[] txtRecord,
		                                                            DNSServiceRegisterReply callBack,
		                                                            IntPtr context );

		/// <summary>
		/// Replaces the data of a record tied to a registration. rData takes its length from
		/// rdLength at zero-based index 3, and a zero recordRef targets the registration's primary
		/// TXT record.
		/// </summary>
		[DllImport( "dnssd.dll", EntryPoint = "DNSServiceUpdateRecord" )]
		public static extern DNSServiceErrorType DNSServiceUpdateRecord( IntPtr sdRef,
		                                                                 IntPtr recordRef,
		                                                                 DNSServiceFlags flags,
		                                                                 ushort rdLength,
		                                                                 [MarshalAs( UnmanagedType.LPArray,
		                                                                             SizeParamIndex = 3 )]
		                                                                     byte[] rData,
		                                                                 uint ttl );
	}
#pragma warning restore 1591
}
