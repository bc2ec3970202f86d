namespace nsoftware.core
{
	/// <summary>
	/// A connection error. With the code alone it reports a connection closed by the other end,
	/// e.g. 32000 when no reply line came.
	/// </summary>
	internal class ConnectionException:EngineException
	{
		internal ConnectionException(int code):base(code, j2cs.JavaString.Wrap("Connection closed."))
		{
		}
		internal ConnectionException(int code, string message):base(code, j2cs.JavaString.Wrap(message))
		{
		}
	}
}
