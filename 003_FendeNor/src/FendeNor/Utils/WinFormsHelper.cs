/*
 * Returns the parent's first MDI child whose type is exactly formType. If asked, it instead
 * creates one, even through a non-public constructor, then attaches and shows it.
 */
using System;
using System.Windows.Forms;

namespace FendeNor.Utils
{
	public class WinFormsHelper
	{
		public static Form GetMdiChild(ref Form parent, Type formType, bool createIfNull)
		{
			foreach (Form f in parent.MdiChildren)
			{
				if (f.GetType() == formType)
					return f;
			}
			
			if (!createIfNull)
				return null;
			else
			{
				Form result = Activator.CreateInstance(formType, true) as Form;
				result.MdiParent = parent;
				result.Show();
				return result;
			}
		}
	}
}
