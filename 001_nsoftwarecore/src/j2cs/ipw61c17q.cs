using System;
using System.Net;
using System.Net.Sockets;

namespace nsoftware.core.j2cs
{
	internal static class ipw61c17q
	{
		/// <summary>
		/// The IPv4 address of a host given by name or as a dotted address.
		/// </summary>
		public static IPAddress b(ipw61c17i host)
		{
			IPAddress address;
			if (IPAddress.TryParse(ipw61c17i.a(host), out address))
			{
				return address;
			}
			address = Array.Find(Dns.GetHostAddresses(ipw61c17i.a(host)), candidate => candidate.AddressFamily == AddressFamily.InterNetwork);
			if (address == null)
			{
				throw new SocketException((int)SocketError.HostNotFound);
			}
			return address;
		}
	}
}
