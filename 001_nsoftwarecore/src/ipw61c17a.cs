namespace nsoftware.core
{
	/// <summary>
	/// Names of files that data connections record to, with a running count of data connections.
	/// </summary>
	internal class ipw61c17a
	{
		internal string[] g;
		internal int ev;
	}
}
