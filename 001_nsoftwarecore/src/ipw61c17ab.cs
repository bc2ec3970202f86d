using System;

namespace nsoftware.core
{
	/// <summary>
	/// A configuration setting handed to am(): a query when it has no value, else a value to store.
	/// </summary>
	internal class ipw61c17ab
	{
		private readonly string name;
		private readonly string value;
		internal ipw61c17ab(string name, string value)
		{
			this.name = name;
			this.value = value;
		}
		public bool a(j2cs.JavaString settingName)
		{
			return string.Equals(name, j2cs.JavaString.Unwrap(settingName), StringComparison.OrdinalIgnoreCase);
		}
		public bool a()
		{
			return value == null;
		}
		public j2cs.JavaString f()
		{
			return j2cs.JavaString.Wrap(value);
		}
		public bool d()
		{
			return string.Equals(value, "true", StringComparison.OrdinalIgnoreCase) || value == "1";
		}
	}
}
