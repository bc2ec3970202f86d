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
			Assembly assembly = Assembly.GetExecutingAssembly();
			string product = assembly.GetCustomAttribute<AssemblyProductAttribute>().Product;
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
			Label label = new Label { Dock = DockStyle.Fill, Padding = new Padding( 12 ) };
			// GetCustomAttribute returns null for a missing attribute, so the assembly must carry
			// all three attributes or this line throws.
			label.Text = product + "\r\n\r\nVersion " + assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion + "\r\n\r\n" + assembly.GetCustomAttribute<AssemblyCopyrightAttribute>().Copyright;
			// The Fill label is added before the Bottom button so that, in WinForms docking order,
			// the button takes its strip first and the label fills what is left.
			Controls.Add( label );
			Controls.Add( ok );
			AcceptButton = ok;
			ClientSize = new System.Drawing.Size( 360, 150 );
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "About " + product;
		}
	}
}
