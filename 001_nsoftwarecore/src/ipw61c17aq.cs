using System;
using System.Text;

namespace nsoftware.core
{
	/// <summary>
	/// Shared constants and the lock s that a connection shares with its data connections.
	/// </summary>
	internal class ipw61c17aq
	{
		internal object s;
		protected internal static byte[] b = new byte[0];
		// The line terminator received, and the one written after each line to a local file.
		protected internal static byte[] k = { 13, 10 };
		protected internal static byte[] n = Encoding.ASCII.GetBytes(Environment.NewLine);
		protected internal static j2cs.JavaString d = j2cs.JavaString.Wrap("");
		protected internal static j2cs.JavaString g = j2cs.JavaString.Wrap("\r\n");
	}
}
