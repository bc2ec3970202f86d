using System;
using System.Net.Sockets;

namespace nsoftware.core
{
	/// <summary>
	/// Runs one blocking Socket.Send for a queued asynchronous send, then marks the result complete
	/// and invokes the callback.
	/// </summary>
	internal class ipw61c17ar:ipw61c17l
	{
		private ipw61c17m result;
		byte[] buffer;
		int offset;
		int size;
		SocketFlags flags;
		internal ipw61c17ar(Socket socket, byte[] data, int start, int length, SocketFlags socketFlags, AsyncCallback callback, ipw61c17m asyncResult):base(socket, callback)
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
				result.a = base.a.Send(buffer, offset, size, flags);
			}
			catch (Exception ex)
			{
				// A failed send is stored on the result rather than thrown, so the callback still
				// runs.
				result.b = ex;
			}
			result.c = true;
			base.b.Invoke(result);
		}
	}
}
