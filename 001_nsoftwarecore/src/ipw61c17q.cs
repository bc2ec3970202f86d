using System;
using System.Threading;

namespace nsoftware.core
{
	/// <summary>
	/// The result of a receive run on the thread pool: byte count a, error b, completed c.
	/// </summary>
	internal class ipw61c17q:IAsyncResult
	{
		internal int a;
		internal Exception b;
		internal bool c;
		public object AsyncState
		{
			get
			{
				return null;
			}
		}
		public WaitHandle AsyncWaitHandle
		{
			get
			{
				// Completion is signalled through the callback only.
				throw new NotSupportedException();
			}
		}
		public bool CompletedSynchronously
		{
			get
			{
				return false;
			}
		}
		public bool IsCompleted
		{
			get
			{
				return c;
			}
		}
	}
}
