// Stand-in for the CAD system's storage: not the real system. Its storage is folders on this
// machine, under the folder named by the CAD_STORAGE environment variable (else ~/CadStorage):
//   disk/<device>/<area>/<item>.<type>               disk devices and their areas
//   sql/<device>/<area>[/<area>...]/<item>.<type>    SQL devices and their nested areas
// A storage string is "<device>:<area>".
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;

namespace Talnonex.AccuMarkUtils
{
    public enum AreaDeviceTypes
    {
        None,
        Directory,
    }

    public class StorageArea
    {
        public string SD;
        public string SA;
    }

    public static class StorageAreas
    {
        public const char Separator = ':';

        public static string Root
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("CAD_STORAGE");
                return string.IsNullOrEmpty(root) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "CadStorage") : root;
            }
        }

        public static StorageArea SplitStorageArea(string storage)
        {
            int at = storage.IndexOf(Separator);
            return at < 0 ? new StorageArea { SD = storage, SA = string.Empty }
                          : new StorageArea { SD = storage.Substring(0, at), SA = storage.Substring(at + 1) };
        }

        public static string MergeStorageArea(string device, string area)
        {
            return string.IsNullOrEmpty(area) ? device : device + Separator + area;
        }

        public static StringCollection GetDiskDevices()
        {
            return Folders(Path.Combine(Root, "disk"));
        }

        public static StringCollection GetDiskAreasForDevice(string device)
        {
            return Folders(Path.Combine(Root, "disk", device));
        }

        public static StringCollection GetSQLDevices()
        {
            return Folders(Path.Combine(Root, "sql"));
        }

        /// <summary>
        /// Every area of the device, each parent before its children, as its path of area names
        /// joined by '#'.
        /// </summary>
        public static StringCollection GetSQLAreasForDevice(string device)
        {
            StringCollection areas = new StringCollection();
            AddNested(Path.Combine(Root, "sql", device), string.Empty, areas);
            return areas;
        }

        /// <summary>
        /// The areas of a disk or SQL device (the SQL device's top areas); null for any other name.
        /// </summary>
        public static StringCollection GetAreasForDevice(string device)
        {
            if (GetDiskDevices().Contains(device))
                return GetDiskAreasForDevice(device);
            if (GetSQLDevices().Contains(device))
                return Folders(Path.Combine(Root, "sql", device));
            return null;
        }

        /// <summary>
        /// The folder of an area of a disk or SQL device; an SQL area is found by its path or its
        /// own name. Null when there is none.
        /// </summary>
        public static string AreaFolder(string device, string area)
        {
            if (string.IsNullOrEmpty(device) || string.IsNullOrEmpty(area))
                return null;
            if (GetDiskDevices().Contains(device))
                return Path.Combine(Root, "disk", device, area);
            foreach (string path in GetSQLAreasForDevice(device))
                if (path == area || path.Split('#').Last() == area)
                    return Path.Combine(Root, "sql", device, path.Replace('#', Path.DirectorySeparatorChar));
            return null;
        }

        private static void AddNested(string folder, string prefix, StringCollection areas)
        {
            foreach (string name in Folders(folder))
            {
                areas.Add(prefix + name);
                AddNested(Path.Combine(folder, name), prefix + name + "#", areas);
            }
        }

        private static StringCollection Folders(string folder)
        {
            StringCollection names = new StringCollection();
            if (Directory.Exists(folder))
                names.AddRange(Directory.GetDirectories(folder).Select(Path.GetFileName).OrderBy(n => n, StringComparer.OrdinalIgnoreCase).ToArray());
            return names;
        }
    }
}
