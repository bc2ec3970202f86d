using System.Text;

namespace nsoftware.core
{
	/// <summary>
	/// Converts between text and UTF-8 bytes: commands sent and listing lines received.
	/// </summary>
	internal static class Utf8Text
	{
		public static byte[] ToBytes(j2cs.JavaString text)
		{
			return Encoding.UTF8.GetBytes(j2cs.JavaString.Unwrap(text));
		}
		public static j2cs.JavaString ToText(byte[] data, int offset, int length)
		{
			return j2cs.JavaString.Wrap(Encoding.UTF8.GetString(data, offset, length));
		}
		public static j2cs.JavaString ToText(byte[] data)
		{
			return ToText(data, 0, data.Length);
		}
	}
}
