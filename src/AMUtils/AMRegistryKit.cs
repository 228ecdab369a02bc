using Microsoft.Win32;

namespace AMUtils.Library
{
    /// <summary>
    /// Registry areas of the options pages and the import modules.
    /// </summary>
    public static class AMRegistryKit
    {
        /// <summary>
        /// Removes the registry area of the page or module so named; its defaults then come
        /// back the next time it is read.
        /// </summary>
        public static void ResetRegistry(string name)
        {
            Registry.CurrentUser.DeleteSubKeyTree(Talnonex.Options.GUIOptions.OptionsRegistryFolder + name, false);
        }
    }
}
