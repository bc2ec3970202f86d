namespace nsoftware.core.j2cs
{
	/// <summary>
	/// An output stream that transfers can write to instead of the socket.
	/// </summary>
	internal abstract class OutputStream
	{
		internal abstract void Write(byte[] data, int offset, int length);
	}
}
