/*
 * Performs one queued blocking Send and stores either the byte count or the exception in the
 * shared result.
 */
using System;
using System.Net.Sockets;

namespace nsoftware.core
{
	internal class QueuedSend:QueuedSocketCall
	{
		private SendResult result;
		byte[] buffer;
		int offset;
		int size;
		SocketFlags flags;
		internal QueuedSend(Socket socket, byte[] data, int start, int length, SocketFlags socketFlags, AsyncCallback callback, SendResult asyncResult):base(socket, callback)
		{
			result = asyncResult;
			buffer = data;
			offset = start;
			size = length;
			flags = socketFlags;
		}
		internal void Run()
		{
			try
			{
				result.count = base.socket.Send(buffer, offset, size, flags);
			}
			catch (Exception ex)
			{
				result.error = ex;
			}
			// Completed is set even after a failure, before the callback runs.
			result.completed = true;
			base.callback.Invoke(result);
		}
	}
}
