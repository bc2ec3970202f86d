using System;
using System.Net.Sockets;

namespace nsoftware.core
{
	/// <summary>
	/// A socket call queued on the thread pool, and the callback that its completion invokes.
	/// </summary>
	internal class ipw61c17l
	{
		protected internal Socket a;
		protected internal AsyncCallback b;
		internal ipw61c17l(Socket socket, AsyncCallback callback)
		{
			a = socket;
			b = callback;
		}
	}
}
