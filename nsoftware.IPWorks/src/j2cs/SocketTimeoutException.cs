using System;

namespace nsoftware.core.j2cs
{
	/// <summary>
	/// Thrown by ServerSocket.Accept() when no connection was accepted within the wait.
	/// </summary>
	internal class SocketTimeoutException:Exception
	{
	}
}
