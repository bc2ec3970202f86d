/*
 * Wraps a .NET string so engine code can call Java-style string methods on it. Wrap and Unwrap
 * move between the two forms and carry null through unchanged. The instance methods forward to
 * System.String, and every search and comparison in them is ordinal.
 */
using System;

namespace nsoftware.core.j2cs
{
	/// <summary>
	/// An immutable string with the Java-style helpers the engine calls.
	/// </summary>
	internal class JavaString
	{
		private readonly string value;
		private JavaString(string value)
		{
			this.value = value;
		}
		public static JavaString Wrap(string text)
		{
			// Null stays null here, so a wrapped value is never null inside and the instance
			// methods can use it directly.
			return (text == null) ? null : new JavaString(text);
		}
		public static string Unwrap(JavaString text)
		{
			return (text == null) ? null : text.value;
		}
		public static JavaString Concat(JavaString first, JavaString second)
		{
			// String concatenation treats a null operand as empty, so Concat(null, Wrap("x"))
			// gives "x" rather than null.
			return new JavaString(Unwrap(first) + Unwrap(second));
		}
		/// <summary>
		/// Trims white space from both ends.
		/// </summary>
		public JavaString Trim()
		{
			return new JavaString(value.Trim());
		}
		public int IndexOf(char ch)
		{
			return value.IndexOf(ch);
		}
		public string Substring(int start)
		{
			return value.Substring(start);
		}
		public string Substring(int start, int end)
		{
			// Java takes an end index that is not included, while .NET takes a length:
			// Substring(2, 5) on "abcdefg" becomes value.Substring(2, 3), which is "cde".
			return value.Substring(start, end - start);
		}
		public int IndexOf(string text, int from)
		{
			return value.IndexOf(text, from, StringComparison.Ordinal);
		}
		public int Length()
		{
			return value.Length;
		}
		public char CharAt(int index)
		{
			return value[index];
		}
		public bool Equals(string text)
		{
			return value == text;
		}
		/// <summary>
		/// Equality ignoring case.
		/// </summary>
		public bool EqualsIgnoreCase(string text)
		{
			return string.Equals(value, text, StringComparison.OrdinalIgnoreCase);
		}
		public int IndexOf(string text)
		{
			return value.IndexOf(text, StringComparison.Ordinal);
		}
		public bool StartsWith(string prefix)
		{
			return value.StartsWith(prefix, StringComparison.Ordinal);
		}
	}
}
