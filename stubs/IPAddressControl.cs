// A small stand-in for the IPAddressControlLib address control, not the real library: a text box
// whose Text is the dotted address. TextBox raises TextChanged, which the settings binding needs.
using System.Windows.Forms;

namespace IPAddressControlLib
{
	public class IPAddressControl : TextBox
	{
		public bool AllowInternalTab { get; set; }
		public bool AutoHeight { get; set; }
	}
}
