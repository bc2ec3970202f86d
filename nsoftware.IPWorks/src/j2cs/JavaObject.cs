using System.Threading;

namespace nsoftware.core.j2cs
{
	internal static class JavaObject
	{
		/// <summary>
		/// Wakes every thread waiting on the monitor; the caller holds its lock.
		/// </summary>
		public static void NotifyAll(object monitor)
		{
			Monitor.PulseAll(monitor);
		}
	}
}
