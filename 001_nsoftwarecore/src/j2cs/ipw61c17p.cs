using System.Threading;

namespace nsoftware.core.j2cs
{
	internal static class ipw61c17p
	{
		/// <summary>
		/// Wakes every thread waiting on the monitor; the caller holds its lock.
		/// </summary>
		public static void a(object monitor)
		{
			Monitor.PulseAll(monitor);
		}
	}
}
