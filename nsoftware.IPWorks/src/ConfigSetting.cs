using System;

namespace nsoftware.core
{
	/// <summary>
	/// A configuration setting handed to ApplySetting(): a query when it has no value, else a value
	/// to store.
	/// </summary>
	internal class ConfigSetting
	{
		private readonly string name;
		private readonly string value;
		internal ConfigSetting(string name, string value)
		{
			this.name = name;
			this.value = value;
		}
		public bool HasName(j2cs.JavaString settingName)
		{
			return string.Equals(name, j2cs.JavaString.Unwrap(settingName), StringComparison.OrdinalIgnoreCase);
		}
		public bool IsQuery()
		{
			return value == null;
		}
		public j2cs.JavaString GetValue()
		{
			return j2cs.JavaString.Wrap(value);
		}
		public bool GetBoolean()
		{
			return string.Equals(value, "true", StringComparison.OrdinalIgnoreCase) || value == "1";
		}
	}
}
