namespace nsoftware.core
{
	/// <summary>
	/// The record settings of a connection: recordFiles names the files, when set, and SetFileNames
	/// takes the ';'-joined names for a data connection.
	/// </summary>
	internal class RecordSettings
	{
		internal RecordFiles recordFiles;
		internal string names;
		internal void SetFileNames(string fileNames)
		{
			names = fileNames;
		}
	}
}
