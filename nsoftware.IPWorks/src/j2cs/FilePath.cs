using System.IO;

namespace nsoftware.core.j2cs
{
	/// <summary>
	/// A local file path.
	/// </summary>
	internal class FilePath
	{
		private readonly string path;
		public FilePath(string path)
		{
			this.path = path;
		}
		/// <summary>
		/// True when the file exists.
		/// </summary>
		public bool Exists()
		{
			return File.Exists(path);
		}
	}
}
