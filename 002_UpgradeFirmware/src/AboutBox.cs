using System.Reflection;
using System.Windows.Forms;

namespace UpgradeFirmware
{
	/// <summary>
	/// Shows the product name, version and copyright from the assembly's attributes.
	/// </summary>
	class AboutBox : Form
	{
		public AboutBox()
		{
			AssemblyCopyrightAttribute copyright = ( AssemblyCopyrightAttribute )Assembly.GetExecutingAssembly().GetCustomAttribute( typeof( AssemblyCopyrightAttribute ) );
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
			Label label = new Label { Dock = DockStyle.Fill, Padding = new Padding( 12 ) };
			label.Text = Application.ProductName + "\r\n\r\nVersion " + Application.ProductVersion + "\r\n\r\n" + copyright.Copyright;
			Controls.Add( label );
			Controls.Add( ok );
			AcceptButton = ok;
			ClientSize = new System.Drawing.Size( 360, 150 );
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "About " + Application.ProductName;
		}
	}
}
