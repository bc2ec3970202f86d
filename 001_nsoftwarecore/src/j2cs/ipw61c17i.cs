using System;

namespace nsoftware.core.j2cs
{
	/// <summary>
	/// An immutable string with the Java-style helpers the engine calls.
	/// </summary>
	internal class ipw61c17i
	{
		private readonly string value;
		private ipw61c17i(string value)
		{
			this.value = value;
		}
		public static ipw61c17i a(string text)
		{
			return (text == null) ? null : new ipw61c17i(text);
		}
		public static string a(ipw61c17i text)
		{
			return (text == null) ? null : text.value;
		}
		public static ipw61c17i a(ipw61c17i first, ipw61c17i second)
		{
			return new ipw61c17i(a(first) + a(second));
		}
		/// <summary>
		/// Trims white space from both ends.
		/// </summary>
		public ipw61c17i a()
		{
			return new ipw61c17i(value.Trim());
		}
		public int a(char ch)
		{
			return value.IndexOf(ch);
		}
		public string a(int start)
		{
			return value.Substring(start);
		}
		public string a(int start, int end)
		{
			return value.Substring(start, end - start);
		}
		public int a(string text, int from)
		{
			return value.IndexOf(text, from, StringComparison.Ordinal);
		}
		public int b()
		{
			return value.Length;
		}
		public char b(int index)
		{
			return value[index];
		}
		public bool c(string text)
		{
			return value == text;
		}
		/// <summary>
		/// Equality ignoring case.
		/// </summary>
		public bool e(string text)
		{
			return string.Equals(value, text, StringComparison.OrdinalIgnoreCase);
		}
		public int f(string text)
		{
			return value.IndexOf(text, StringComparison.Ordinal);
		}
		public bool g(string prefix)
		{
			return value.StartsWith(prefix, StringComparison.Ordinal);
		}
	}
}
