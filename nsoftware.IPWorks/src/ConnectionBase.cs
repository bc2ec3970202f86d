using System.Threading;

namespace nsoftware.core
{
	internal class ConnectionBase:CoreBase
	{
		// The timeout in seconds.
		internal int timeoutSeconds;
		internal object d;
		internal Thread transferThread;
		/// <summary>
		/// Records the thread running a transfer; ClearTransferThread() clears it.
		/// </summary>
		internal void SetTransferThread(Thread thread)
		{
			transferThread = thread;
		}
	}
}
