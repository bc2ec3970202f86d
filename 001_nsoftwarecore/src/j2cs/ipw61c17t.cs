using System.IO;

namespace nsoftware.core.j2cs
{
	/// <summary>
	/// A local file path.
	/// </summary>
	internal class ipw61c17t
	{
		private readonly string path;
		public ipw61c17t(string path)
		{
			this.path = path;
		}
		/// <summary>
		/// True when the file exists.
		/// </summary>
		public bool b()
		{
			return File.Exists(path);
		}
	}
}
