using System.Net;
using System.Net.Sockets;

namespace nsoftware.core.j2cs
{
	/// <summary>
	/// A listening socket whose accept waits at most the time set with a(int).
	/// </summary>
	internal class ipw61c17s
	{
		private readonly Socket listener;
		private int acceptMilliseconds;
		public ipw61c17s(int port, int backlog, IPAddress address)
		{
			listener = new Socket(address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
			listener.Bind(new IPEndPoint(address, port));
			listener.Listen(backlog);
		}
		public void a(int milliseconds)
		{
			acceptMilliseconds = milliseconds;
		}
		public int b()
		{
			return ((IPEndPoint)listener.LocalEndPoint).Port;
		}
		/// <summary>
		/// Accepts a connection, or throws ipw61c17m when none came within the wait.
		/// </summary>
		public Socket c()
		{
			if (!listener.Poll(acceptMilliseconds * 1000, SelectMode.SelectRead))
			{
				throw new ipw61c17m();
			}
			return listener.Accept();
		}
		public void a()
		{
			listener.Close();
		}
	}
}
