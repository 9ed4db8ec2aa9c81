using System;
using System.Windows.Forms.Design;

namespace Janus.Windows.ButtonBar.Design
{
	/// <summary>
	/// Designer of the ButtonBar control.
	/// </summary>
	public class ButtonBarDesigner : ControlDesigner
	{
	}

	/// <summary>
	/// Designer of a group container: child controls can be dropped on it.
	/// </summary>
	public class ContainerDesigner : ParentControlDesigner
	{
	}
}
