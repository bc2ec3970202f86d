using System;
using System.Net.Sockets;

namespace nsoftware.core
{
	/// <summary>
	/// A socket call queued on the thread pool, and the callback that its completion invokes.
	/// </summary>
	internal class QueuedSocketCall
	{
		protected internal Socket socket;
		protected internal AsyncCallback callback;
		internal QueuedSocketCall(Socket socket, AsyncCallback callback)
		{
			this.socket = socket;
			this.callback = callback;
		}
	}
}
