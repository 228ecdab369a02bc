using System;

namespace GUI
{
	/// <summary>
	/// Delegate for click event handlers.
	/// </summary>
	public delegate void ClickHandler(object sender, EventArgs e, System.Windows.Forms.UserControl optionControl);
}
