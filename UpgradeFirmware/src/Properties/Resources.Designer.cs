using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;

namespace UpgradeFirmware.Properties
{
	/// <summary>
	/// Strongly typed access to the images in Resources.resx. Each property reads the image named
	/// like itself.
	/// </summary>
	class Resources
	{
		private static readonly ResourceManager m_ResourceManager = new ResourceManager( "UpgradeFirmware.Properties.Resources", typeof( Resources ).Assembly );

		private static Bitmap GetImage( [CallerMemberName] string name = null )
		{
			return ( Bitmap )m_ResourceManager.GetObject( name );
		}

		internal static Bitmap WizardWelcomeImage { get { return GetImage(); } }
		internal static Bitmap flash { get { return GetImage(); } }
		internal static Bitmap text_view { get { return GetImage(); } }
		internal static Bitmap target3 { get { return GetImage(); } }
		internal static Bitmap fingerprint { get { return GetImage(); } }
		internal static Bitmap check1 { get { return GetImage(); } }
		internal static Bitmap download { get { return GetImage(); } }
		internal static Bitmap statusBad { get { return GetImage(); } }
		internal static Bitmap statusGood { get { return GetImage(); } }
	}
}
