using System;

namespace Janus.Windows.ButtonBar.Internal
{
	/// <summary>
	/// A popup shown by the ButtonBar, closed when an item is clicked.
	/// </summary>
	internal interface IPopup
	{
		void ClosePopup();
		void ReleasePopup();
	}
}
