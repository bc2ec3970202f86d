using System.Threading;

namespace nsoftware.core
{
	internal class ipw61c17ag:ipw61c17aq
	{
		// The timeout in seconds.
		internal int c;
		internal object d;
		internal Thread transferThread;
		/// <summary>
		/// Records the thread running a transfer; y() clears it.
		/// </summary>
		internal void a(Thread thread)
		{
			transferThread = thread;
		}
	}
}
