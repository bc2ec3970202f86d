using System;

namespace nsoftware.core.j2cs
{
	/// <summary>
	/// Splits a string into tokens separated by any of the delimiter characters (white space by
	/// default). Asking for a token with new delimiters continues from the end of the last token,
	/// so the delimiters "" give the rest of the string.
	/// </summary>
	internal class StringTokenizer
	{
		private readonly string text;
		private string delimiters;
		private int position;
		public StringTokenizer(JavaString text):this(text, JavaString.Wrap(" \t\n\r\f"))
		{
		}
		public StringTokenizer(JavaString text, JavaString delimiters)
		{
			this.text = JavaString.Unwrap(text);
			this.delimiters = JavaString.Unwrap(delimiters);
		}
		private int SkipDelimiters(int index)
		{
			while (index < text.Length && delimiters.IndexOf(text[index]) >= 0)
			{
				index++;
			}
			return index;
		}
		/// <summary>
		/// True while another token follows.
		/// </summary>
		public bool HasMoreTokens()
		{
			return SkipDelimiters(position) < text.Length;
		}
		public bool HasMoreElements()
		{
			return HasMoreTokens();
		}
		/// <summary>
		/// The next token; throws when there is none.
		/// </summary>
		public JavaString NextToken()
		{
			int start = SkipDelimiters(position);
			if (start >= text.Length)
			{
				throw new InvalidOperationException("No more tokens.");
			}
			position = start;
			while (position < text.Length && delimiters.IndexOf(text[position]) < 0)
			{
				position++;
			}
			return JavaString.Wrap(text.Substring(start, position - start));
		}
		public JavaString NextToken(JavaString newDelimiters)
		{
			delimiters = JavaString.Unwrap(newDelimiters);
			return NextToken();
		}
		/// <summary>
		/// The number of tokens left.
		/// </summary>
		public int CountTokens()
		{
			int saved = position;
			int count = 0;
			for (; HasMoreTokens(); count++)
			{
				NextToken();
			}
			position = saved;
			return count;
		}
	}
}
