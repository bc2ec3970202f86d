using System;
using System.Net;
using System.Net.Sockets;

namespace nsoftware.core.j2cs
{
	internal static class InetAddress
	{
		/// <summary>
		/// The IPv4 address of a host given by name or as a dotted address.
		/// </summary>
		public static IPAddress GetByName(JavaString host)
		{
			IPAddress address;
			if (IPAddress.TryParse(JavaString.Unwrap(host), out address))
			{
				return address;
			}
			address = Array.Find(Dns.GetHostAddresses(JavaString.Unwrap(host)), candidate => candidate.AddressFamily == AddressFamily.InterNetwork);
			if (address == null)
			{
				throw new SocketException((int)SocketError.HostNotFound);
			}
			return address;
		}
	}
}
