using System;
using System.IO;

namespace nsoftware.core.j2cs
{
	/// <summary>
	/// A random-access file opened with mode "r" (read) or "w" (write, created when absent). Every
	/// failure is an IOException.
	/// </summary>
	internal class ipw61c17g
	{
		private readonly FileStream stream;
		public ipw61c17g(ipw61c17i name, ipw61c17i mode)
		{
			try
			{
				stream = mode.c("r") ? new FileStream(ipw61c17i.a(name), FileMode.Open, FileAccess.Read) : new FileStream(ipw61c17i.a(name), FileMode.OpenOrCreate, FileAccess.Write);
			}
			catch (Exception ex) when (!(ex is IOException))
			{
				throw new IOException(ex.Message, ex);
			}
		}
		/// <summary>
		/// Seeks to position.
		/// </summary>
		public void b(long position)
		{
			stream.Seek(position, SeekOrigin.Begin);
		}
		/// <summary>
		/// Sets the file length, so a download that starts at 0 replaces the old contents.
		/// </summary>
		public void a(long length)
		{
			stream.SetLength(length);
		}
		public void a(byte[] data)
		{
			stream.Write(data, 0, data.Length);
		}
		/// <summary>
		/// Reads into buffer; returns the count, or -1 at the end of the file.
		/// </summary>
		public int b(byte[] buffer)
		{
			int count = stream.Read(buffer, 0, buffer.Length);
			return (count == 0) ? -1 : count;
		}
		public void a()
		{
			stream.Close();
		}
	}
}
