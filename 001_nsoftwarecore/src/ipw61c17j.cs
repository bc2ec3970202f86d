namespace nsoftware.core
{
	/// <summary>
	/// A connection error. With the code alone it reports a connection closed by the other end,
	/// e.g. 32000 when no reply line came.
	/// </summary>
	internal class ipw61c17j:ipw61c17x
	{
		internal ipw61c17j(int code):base(code, j2cs.JavaString.Wrap("Connection closed."))
		{
		}
		internal ipw61c17j(int code, string message):base(code, j2cs.JavaString.Wrap(message))
		{
		}
	}
}
