using PropertyTools.Wpf;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Flobbster.Windows.Forms
{
	/// <summary>
	/// Represents the method that will handle events related to a single propspec.
	/// </summary>
	public delegate void PropertySpecEventHandler(object sender, PropertySpecEventArgs e);
}
