using System;
using System.Threading;

namespace nsoftware.core
{
	/// <summary>
	/// The result of a receive run on the thread pool: byte count, error and completion.
	/// </summary>
	internal class ReceiveResult:IAsyncResult
	{
		internal int count;
		internal Exception error;
		internal bool completed;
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
				return completed;
			}
		}
	}
}
