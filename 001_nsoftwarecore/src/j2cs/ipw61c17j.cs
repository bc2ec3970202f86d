namespace nsoftware.core.j2cs
{
	/// <summary>
	/// An output stream that transfers can write to instead of the socket.
	/// </summary>
	internal abstract class ipw61c17j
	{
		internal abstract void a(byte[] data, int offset, int length);
	}
}
