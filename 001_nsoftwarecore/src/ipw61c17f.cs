namespace nsoftware.core
{
	/// <summary>
	/// The record settings of a connection: ea names the files, when set, and c(string) takes the
	/// ';'-joined names for a data connection.
	/// </summary>
	internal class ipw61c17f
	{
		internal ipw61c17a ea;
		internal string names;
		internal void c(string fileNames)
		{
			names = fileNames;
		}
	}
}
