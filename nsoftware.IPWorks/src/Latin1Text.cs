using System.Text;

namespace nsoftware.core
{
	/// <summary>
	/// Converts between text and bytes one byte per character (ISO-8859-1).
	/// </summary>
	internal static class Latin1Text
	{
		private static readonly Encoding latin1 = Encoding.GetEncoding(28591);
		public static j2cs.JavaString ToText(byte[] data)
		{
			return ToText(data, 0, data.Length);
		}
		public static j2cs.JavaString ToText(byte[] data, int offset, int length)
		{
			return j2cs.JavaString.Wrap(latin1.GetString(data, offset, length));
		}
		public static byte[] ToBytes(j2cs.JavaString text)
		{
			return latin1.GetBytes(j2cs.JavaString.Unwrap(text));
		}
		/// <summary>
		/// The local file name as given.
		/// </summary>
		public static j2cs.JavaString ToLocalFileName(j2cs.JavaString fileName)
		{
			return fileName;
		}
	}
}
