using System;
using System.ComponentModel;

namespace Janus.Windows.ButtonBar
{
	/// <summary>
	/// Marks the ButtonBar as a Janus component.
	/// </summary>
	public interface JNSK
	{
	}

	/// <summary>
	/// The ButtonBar's licence provider. It grants no licence.
	/// </summary>
	public class ButtonBarLicenseProvider : LicenseProvider
	{
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			return null;
		}
	}
}
