using System;

namespace nsoftware.core.j2cs
{
	/// <summary>
	/// Thrown by ipw61c17s.c() when no connection was accepted within the wait.
	/// </summary>
	internal class ipw61c17m:Exception
	{
	}
}
