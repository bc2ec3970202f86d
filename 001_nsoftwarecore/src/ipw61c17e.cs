using System.Text;

namespace nsoftware.core
{
	/// <summary>
	/// Converts between text and bytes one byte per character (ISO-8859-1).
	/// </summary>
	internal static class ipw61c17e
	{
		private static readonly Encoding latin1 = Encoding.GetEncoding(28591);
		public static j2cs.ipw61c17i a(byte[] data)
		{
			return a(data, 0, data.Length);
		}
		public static j2cs.ipw61c17i a(byte[] data, int offset, int length)
		{
			return j2cs.ipw61c17i.a(latin1.GetString(data, offset, length));
		}
		public static byte[] a(j2cs.ipw61c17i text)
		{
			return latin1.GetBytes(j2cs.ipw61c17i.a(text));
		}
		/// <summary>
		/// The local file name as given.
		/// </summary>
		public static j2cs.ipw61c17i c(j2cs.ipw61c17i fileName)
		{
			return fileName;
		}
	}
}
