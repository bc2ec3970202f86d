namespace nsoftware.core.j2cs
{
	/// <summary>
	/// An output stream for upload sources read from a local file.
	/// </summary>
	internal abstract class FileOutputStream:OutputStream
	{
	}
}
