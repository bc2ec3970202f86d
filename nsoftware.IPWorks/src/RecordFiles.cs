namespace nsoftware.core
{
	/// <summary>
	/// Names of files that data connections record to, with a running count of data connections.
	/// </summary>
	internal class RecordFiles
	{
		internal string[] names;
		internal int count;
	}
}
