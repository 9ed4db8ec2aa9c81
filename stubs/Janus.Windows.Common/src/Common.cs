// Stand-in for the Janus.Windows.Common and Janus.Windows.Common.Layouts types that the ButtonBar names:
// the marker interfaces it implements and the editor and converter its flags properties carry.
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace Janus.Windows.Common
{
	/// <summary>
	/// Marks a Janus control.
	/// </summary>
	public interface IJanusControl
	{
	}

	/// <summary>
	/// Edits a flags enumeration in the property grid. The value is typed through its converter.
	/// </summary>
	public class FlagsEnumEditor : UITypeEditor
	{
	}

	/// <summary>
	/// Converts a flags enumeration to and from text such as "Border, Groups".
	/// </summary>
	public class FlagsEnumConverter : EnumConverter
	{
		public FlagsEnumConverter(Type type) : base(type)
		{
		}
	}
}

namespace Janus.Windows.Common.Layouts
{
	/// <summary>
	/// Marks a control whose layout can be kept in a Janus XML layout.
	/// </summary>
	public interface IJanusXmlLayoutsSupport
	{
	}
}
