namespace Talnonex.TabControl
{
    /// <summary>
    /// Tab page of the options dialog.
    /// </summary>
    public class TabPageEx : System.Windows.Forms.TabPage
    {
    }
}
