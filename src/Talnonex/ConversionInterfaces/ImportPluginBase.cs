using System.Windows.Forms;

namespace Talnonex.ConversionInterfaces
{
    /// <summary>
    /// An import plugin of the host; the import options show one tab for each.
    /// </summary>
    public abstract class ImportPluginBase
    {
        /// <summary>
        /// The plugin's options panel, or null when it has none.
        /// </summary>
        public abstract UserControl GetGUIOptions();

        /// <summary>
        /// Name of the plugin's tab, under which the chosen tab is remembered.
        /// </summary>
        public abstract string GetGUIName();

        /// <summary>
        /// Place of the plugin's tab; lower comes first.
        /// </summary>
        public abstract int getSortPriority();
    }
}
