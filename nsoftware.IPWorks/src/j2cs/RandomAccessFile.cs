using System;
using System.IO;

namespace nsoftware.core.j2cs
{
	/// <summary>
	/// A random-access file opened with mode "r" (read) or "w" (write, created when absent). Every
	/// failure is an IOException.
	/// </summary>
	internal class RandomAccessFile
	{
		private readonly FileStream stream;
		public RandomAccessFile(JavaString name, JavaString mode)
		{
			try
			{
				stream = mode.Equals("r") ? new FileStream(JavaString.Unwrap(name), FileMode.Open, FileAccess.Read) : new FileStream(JavaString.Unwrap(name), FileMode.OpenOrCreate, FileAccess.Write);
			}
			catch (Exception ex) when (!(ex is IOException))
			{
				throw new IOException(ex.Message, ex);
			}
		}
		/// <summary>
		/// Seeks to position.
		/// </summary>
		public void Seek(long position)
		{
			stream.Seek(position, SeekOrigin.Begin);
		}
		/// <summary>
		/// Sets the file length, so a download that starts at 0 replaces the old contents.
		/// </summary>
		public void SetLength(long length)
		{
			stream.SetLength(length);
		}
		public void Write(byte[] data)
		{
			stream.Write(data, 0, data.Length);
		}
		/// <summary>
		/// Reads into buffer; returns the count, or -1 at the end of the file.
		/// </summary>
		public int Read(byte[] buffer)
		{
			int count = stream.Read(buffer, 0, buffer.Length);
			return (count == 0) ? -1 : count;
		}
		public void Close()
		{
			stream.Close();
		}
	}
}
