using System;

namespace nsoftware.core.j2cs
{
	/// <summary>
	/// Splits a string into tokens separated by any of the delimiter characters (white space by
	/// default). Asking for a token with new delimiters continues from the end of the last token,
	/// so the delimiters "" give the rest of the string.
	/// </summary>
	internal class ipw61c17d
	{
		private readonly string text;
		private string delimiters;
		private int position;
		public ipw61c17d(ipw61c17i text):this(text, ipw61c17i.a(" \t\n\r\f"))
		{
		}
		public ipw61c17d(ipw61c17i text, ipw61c17i delimiters)
		{
			this.text = ipw61c17i.a(text);
			this.delimiters = ipw61c17i.a(delimiters);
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
		public bool a()
		{
			return SkipDelimiters(position) < text.Length;
		}
		public bool e()
		{
			return a();
		}
		/// <summary>
		/// The next token; throws when there is none.
		/// </summary>
		public ipw61c17i c()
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
			return ipw61c17i.a(text.Substring(start, position - start));
		}
		public ipw61c17i a(ipw61c17i newDelimiters)
		{
			delimiters = ipw61c17i.a(newDelimiters);
			return c();
		}
		/// <summary>
		/// The number of tokens left.
		/// </summary>
		public int d()
		{
			int saved = position;
			int count = 0;
			for (; a(); count++)
			{
				c();
			}
			position = saved;
			return count;
		}
	}
}
