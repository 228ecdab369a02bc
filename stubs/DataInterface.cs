// Stand-in for the CAD system's file dialog: not the real system. A plain file dialog over the
// stand-in's storage folders (see StorageAreas.cs).
using System;
using System.IO;
using System.Windows.Forms;

namespace Talnonex.AccuMarkUtils
{
    public class AccumarkDialogResult
    {
        public int count;
        public string device;
        public string storage;
        public string[] selectedObjects = new string[0];
    }

    public static class DataInterface
    {
        /// <summary>
        /// The first area of the first disk device, or an empty string when there is none.
        /// </summary>
        public static string GetDefaultStorage()
        {
            foreach (string device in StorageAreas.GetDiskDevices())
                foreach (string area in StorageAreas.GetDiskAreasForDevice(device))
                    return StorageAreas.MergeStorageArea(device, area);
            return string.Empty;
        }

        /// <summary>
        /// Lets the user choose an item of the object type (its files end in ".objectType"),
        /// starting in the given device and area. Returns the count chosen, the device and area
        /// the user ended in and the item names; cancelled, the count is 0.
        /// </summary>
        public static AccumarkDialogResult AMFileOpenDialog(string title, uint objectType, string device, string area, string defaultName, string filter, bool multiSelect, bool save, IntPtr owner)
        {
            AccumarkDialogResult result = new AccumarkDialogResult();
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = title;
                dialog.Filter = string.Format("Items of type {0} (*.{0})|*.{0}", objectType);
                dialog.InitialDirectory = StorageAreas.AreaFolder(device, area) ?? StorageAreas.Root;
                if (dialog.ShowDialog(Control.FromHandle(owner)) != DialogResult.OK)
                    return result;
                string root = Path.GetFullPath(StorageAreas.Root);
                string folder = Path.GetDirectoryName(Path.GetFullPath(dialog.FileName));
                if (!folder.StartsWith(root))
                    return result;
                string[] parts = folder.Substring(root.Length).Trim(Path.DirectorySeparatorChar).Split(Path.DirectorySeparatorChar);
                if (parts.Length < 3)
                    return result;
                result.device = parts[1];
                result.storage = string.Join("#", parts, 2, parts.Length - 2);
                result.selectedObjects = new string[] { Path.GetFileNameWithoutExtension(dialog.FileName) };
                result.count = 1;
            }
            return result;
        }
    }
}
