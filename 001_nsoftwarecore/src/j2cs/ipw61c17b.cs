namespace nsoftware.core.j2cs
{
	/// <summary>
	/// An output stream for upload sources read from a local file.
	/// </summary>
	internal abstract class ipw61c17b:ipw61c17j
	{
	}
}
