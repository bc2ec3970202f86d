using System.Net;
using System.Net.Sockets;

namespace nsoftware.core.j2cs
{
	/// <summary>
	/// A listening socket whose accept waits at most the time set with SetSoTimeout(int).
	/// </summary>
	internal class ServerSocket
	{
		private readonly Socket listener;
		private int acceptMilliseconds;
		public ServerSocket(int port, int backlog, IPAddress address)
		{
			listener = new Socket(address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
			listener.Bind(new IPEndPoint(address, port));
			listener.Listen(backlog);
		}
		public void SetSoTimeout(int milliseconds)
		{
			acceptMilliseconds = milliseconds;
		}
		public int GetLocalPort()
		{
			return ((IPEndPoint)listener.LocalEndPoint).Port;
		}
		/// <summary>
		/// Accepts a connection, or throws SocketTimeoutException when none came within the wait.
		/// </summary>
		public Socket Accept()
		{
			if (!listener.Poll(acceptMilliseconds * 1000, SelectMode.SelectRead))
			{
				throw new SocketTimeoutException();
			}
			return listener.Accept();
		}
		public void Close()
		{
			listener.Close();
		}
	}
}
