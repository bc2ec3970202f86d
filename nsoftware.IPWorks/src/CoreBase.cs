using System;
using System.Text;

namespace nsoftware.core
{
	/// <summary>
	/// Shared constants and the lock syncRoot that a connection shares with its data connections.
	/// </summary>
	internal class CoreBase
	{
		internal object syncRoot;
		protected internal static byte[] EmptyBytes = new byte[0];
		// The line terminator received, and the one written after each line to a local file.
		protected internal static byte[] CrLfBytes = { 13, 10 };
		protected internal static byte[] NewLineBytes = Encoding.ASCII.GetBytes(Environment.NewLine);
		protected internal static j2cs.JavaString EmptyText = j2cs.JavaString.Wrap("");
		protected internal static j2cs.JavaString CrLfText = j2cs.JavaString.Wrap("\r\n");
	}
}
