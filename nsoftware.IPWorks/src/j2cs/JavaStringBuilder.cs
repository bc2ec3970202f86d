/*
 * Collects appended values in a StringBuilder and returns the text as a JavaString; Append returns
 * the builder, so calls can be chained.
 */
using System.Text;

namespace nsoftware.core.j2cs
{
	/// <summary>
	/// A string builder.
	/// </summary>
	internal class JavaStringBuilder
	{
		private readonly StringBuilder builder = new StringBuilder();
		public JavaStringBuilder Append(object value)
		{
			builder.Append(value);
			return this;
		}
		public JavaString ToJavaString()
		{
			return JavaString.Wrap(builder.ToString());
		}
	}
}
