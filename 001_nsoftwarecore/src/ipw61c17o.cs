using System.Collections.Generic;

namespace nsoftware.core
{
	/// <summary>
	/// A growing byte buffer from which whole lines are taken.
	/// </summary>
	internal class ipw61c17o
	{
		private readonly List<byte> bytes = new List<byte>();
		public int a()
		{
			return bytes.Count;
		}
		public void a(int start, int count)
		{
			bytes.RemoveRange(start, count);
		}
		public void b()
		{
			bytes.Clear();
		}
		public void b(byte[] data)
		{
			bytes.AddRange(data);
		}
		/// <summary>
		/// Appends a line terminator.
		/// </summary>
		public void d(byte[] terminator)
		{
			bytes.AddRange(terminator);
		}
		public byte[] c()
		{
			return bytes.ToArray();
		}
		/// <summary>
		/// The index of the first occurrence of pattern, or -1.
		/// </summary>
		public int c(byte[] pattern)
		{
			for (int start = 0; start + pattern.Length <= bytes.Count; start++)
			{
				int matched = 0;
				while (matched < pattern.Length && bytes[start + matched] == pattern[matched])
				{
					matched++;
				}
				if (matched == pattern.Length)
				{
					return start;
				}
			}
			return -1;
		}
	}
}
