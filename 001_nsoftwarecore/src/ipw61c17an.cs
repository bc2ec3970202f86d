using System;
using System.Net.Sockets;

namespace nsoftware.core
{
	/// <summary>
	/// Runs one blocking Socket.Receive for a queued asynchronous receive, then completes the
	/// result.
	/// </summary>
	internal class ipw61c17an:ipw61c17l
	{
		private ipw61c17q result;
		byte[] buffer;
		int offset;
		int size;
		SocketFlags flags;
		internal ipw61c17an(Socket socket, byte[] data, int start, int length, SocketFlags socketFlags, AsyncCallback callback, ipw61c17q asyncResult):base(socket, callback)
		{
			result = asyncResult;
			buffer = data;
			offset = start;
			size = length;
			flags = socketFlags;
		}
		internal void a()
		{
			try
			{
				result.a = base.a.Receive(buffer, offset, size, flags);
			}
			catch (Exception ex)
			{
				// Receive errors are kept on the result so the callback always fires; the byte
				// count stays unset.
				result.b = ex;
			}
			result.c = true;
			base.b.Invoke(result);
		}
	}
}
