using System.Collections.Generic;

namespace nsoftware.core
{
	/// <summary>
	/// A growing byte buffer from which whole lines are taken.
	/// </summary>
	internal class ByteBuffer
	{
		private readonly List<byte> bytes = new List<byte>();
		public int Count()
		{
			return bytes.Count;
		}
		public void Remove(int start, int count)
		{
			bytes.RemoveRange(start, count);
		}
		public void Clear()
		{
			bytes.Clear();
		}
		public void Append(byte[] data)
		{
			bytes.AddRange(data);
		}
		/// <summary>
		/// Appends a line terminator.
		/// </summary>
		public void AppendTerminator(byte[] terminator)
		{
			bytes.AddRange(terminator);
		}
		public byte[] ToArray()
		{
			return bytes.ToArray();
		}
		/// <summary>
		/// The index of the first occurrence of pattern, or -1.
		/// </summary>
		public int IndexOf(byte[] pattern)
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
