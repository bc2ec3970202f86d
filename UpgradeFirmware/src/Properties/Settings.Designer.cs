using System.Configuration;

namespace UpgradeFirmware.Properties
{
	/// <summary>
	/// The last instrument file, address and OS image, kept per user between runs.
	/// </summary>
	sealed class Settings : ApplicationSettingsBase
	{
		public static Settings Default { get; } = ( Settings )Synchronized( new Settings() );

		[UserScopedSetting]
		[DefaultSettingValue( "" )]
		public string LastInstrumentFile
		{
			get { return ( string )this[ "LastInstrumentFile" ]; }
			set { this[ "LastInstrumentFile" ] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue( "" )]
		public string LastIPAddress
		{
			get { return ( string )this[ "LastIPAddress" ]; }
			set { this[ "LastIPAddress" ] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue( "" )]
		public string LastOSImage
		{
			get { return ( string )this[ "LastOSImage" ]; }
			set { this[ "LastOSImage" ] = value; }
		}
	}
}
