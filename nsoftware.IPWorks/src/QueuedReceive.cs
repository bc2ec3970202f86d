/*
 * Performs one queued blocking Receive and stores either the byte count or the exception in the
 * shared result.
 */
using System;
using System.Net.Sockets;

namespace nsoftware.core
{
	internal class QueuedReceive:QueuedSocketCall
	{
		private ReceiveResult result;
		byte[] buffer;
		int offset;
		int size;
		SocketFlags flags;
		internal QueuedReceive(Socket socket, byte[] data, int start, int length, SocketFlags socketFlags, AsyncCallback callback, ReceiveResult asyncResult):base(socket, callback)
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
				result.count = base.socket.Receive(buffer, offset, size, flags);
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
