using System.Text;

namespace nsoftware.core.j2cs
{
	/// <summary>
	/// A string builder.
	/// </summary>
	internal class ipw61c17c
	{
		private readonly StringBuilder builder = new StringBuilder();
		public ipw61c17c a(object value)
		{
			builder.Append(value);
			return this;
		}
		public ipw61c17i a()
		{
			return ipw61c17i.a(builder.ToString());
		}
	}
}
